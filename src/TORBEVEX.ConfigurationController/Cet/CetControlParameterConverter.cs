/*
 * Converts CetControlParameters read from the generated data model into one CetControlParameter
 * object. Convert takes DeviceName from the EthernetParameters group. It then walks each parameter
 * of the EthernetServices group and maps each known id to a typed property, parsing the text into
 * a bool, an unsigned integer, a byte, an enum or a syslog protocol bit. The static protocol table
 * turns the protocol text into a one-bit flag value.
 */
using System.Collections.Generic;
using System.Linq;

using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.GeneratedDataModel.CetDtmInformation;

namespace TORBEVEX.ConfigurationController.Cet
{
    public class CetControlParameterConverter
    {
        /// <summary>
        /// Receives the cet control parameters and converts them to the cet control parameter object.
        /// </summary>
        /// <param name="cetControlParameters">cet control parameters</param>
        /// <returns>cet control parameter</returns>
        public static CetControlParameter Convert(CetControlParameters cetControlParameters)
        {
            // Properties whose ids don't appear in the groups keep the defaults of a new
            // CetControlParameter.
            var cetControlParameter = new CetControlParameter();

            // Both groups must exist, and DeviceName must exist in this one; otherwise
            // FirstOrDefault yields null and the member access throws NullReferenceException.
            // Group ids are compared through ToString, so their text must match exactly, letter
            // case included.
            ParameterGroup parameterGroupShown = cetControlParameters.ParameterGroup.FirstOrDefault(group => group.id.ToString() == "EthernetParameters");
            cetControlParameter.DeviceName = parameterGroupShown.Parameter.FirstOrDefault(parameter => parameter.id == "DeviceName").value;

            ParameterGroup parameterGroupHidden = cetControlParameters.ParameterGroup.FirstOrDefault(group => group.id.ToString() == "EthernetServices");

            // Parameters are applied in document order, so a later entry with the same id
            // overwrites an earlier one; ids not listed in the switch are ignored.
            foreach (Parameter hiddenParameter in parameterGroupHidden.Parameter)
            {
                switch (hiddenParameter.id)
                {
                    case "DeviceName":
                        // A DeviceName in this group replaces the one read from EthernetParameters
                        // just above.
                        cetControlParameter.DeviceName = hiddenParameter.value;
                        break;
                    case "EnableRSTP":
                        // bool.Parse accepts only "True" or "False" in any letter case, with
                        // optional surrounding white space; any other text, "1" included, throws
                        // FormatException.
                        cetControlParameter.RstpEnabled = bool.Parse(hiddenParameter.value);
                        break;
                    case "RSTPBridgePriority":
                        // The numeric Parse calls use the current culture. They throw
                        // FormatException on non-numeric text and OverflowException when the value
                        // doesn't fit the target type, e.g. 256 for the byte at CPUStateBehavior.
                        cetControlParameter.BridgePriority = uint.Parse(hiddenParameter.value);
                        break;
                    case "EnableQoS":
                        cetControlParameter.QosEnable = bool.Parse(hiddenParameter.value);
                        break;
                    case "EnablePRP":
                        cetControlParameter.PrpEnable = bool.Parse(hiddenParameter.value);
                        break;
                    case "RedundantOwner":
                        cetControlParameter.RedundantOwner = bool.Parse(hiddenParameter.value);
                        break;
                    case "EnableCCOTF":
                        cetControlParameter.CcotfEnabled = bool.Parse(hiddenParameter.value);
                        break;
                    case "MasterMode":
                        cetControlParameter.MasterMode = uint.Parse(hiddenParameter.value);
                        break;
                    case "CPUStateBehavior":
                        cetControlParameter.CpuStateBehavior = byte.Parse(hiddenParameter.value);
                        break;
                    case "ConnectionSignature":
                        cetControlParameter.ConnectionSignature = hiddenParameter.value;
                        break;
                    case "DefaultNTPIPAddress1":
                        cetControlParameter.DefaultIpAddressForPrimaryNtpServer = hiddenParameter.value;
                        break;
                    case "RackId":
                        cetControlParameter.RackId = hiddenParameter.value;
                        break;
                    case "SlotNumber":
                        cetControlParameter.SlotNumber = uint.Parse(hiddenParameter.value);
                        break;
                    case "QoSPriorityForInput":
                        // The cast doesn't check range, so a number with no matching QosPriority
                        // member is stored as is.
                        cetControlParameter.QoSPriorityForInput = (QosPriority)uint.Parse(hiddenParameter.value);
                        break;
                    case "QoSPriorityForOutput":
                        cetControlParameter.QoSPriorityForOutput = (QosPriority)uint.Parse(hiddenParameter.value);
                        break;
                    case "SysLogAddress":
                        cetControlParameter.SysLogAddress = hiddenParameter.value;
                        break;
                    case "SysLogPortNumber":
                        cetControlParameter.SysLogPortNumber = ushort.Parse(hiddenParameter.value);
                        break;
                    case "SysLogProtocol":
                        // The lookup is exact and case sensitive, so any text other than the four
                        // keys throws KeyNotFoundException, e.g. "udp".
                        cetControlParameter.SysLogProtocol = SyslogProtocolDictionary[hiddenParameter.value];
                        break;
                    case "SysLogEnabled":
                        cetControlParameter.SysLogEnabled = hiddenParameter.value;
                        break;
                    case "FirmwareSaltPwd":
                        cetControlParameter.FirmwareSaltPwd = hiddenParameter.value;
                        break;
                }
            }

            return cetControlParameter;
        }

        /// <summary>
        /// Each protocol maps to its own single bit (1, 2, 4, 8), so the values can be combined as
        /// flags. Static initializers run before the class is first used, so Convert can rely on
        /// this table although it is declared below.
        /// </summary>
        private static readonly Dictionary<string, byte> SyslogProtocolDictionary = new Dictionary<string, byte>()
                                                                                    {
                                                                                        {"Local Storage Only", 0b00000001},
                                                                                        {"UDP", 0b00000010},
                                                                                        {"TCP", 0b00000100},
                                                                                        {"TLS", 0b00001000}
                                                                                    };
    }
}
