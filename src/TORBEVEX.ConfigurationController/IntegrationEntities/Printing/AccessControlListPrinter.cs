/*
 * Writes a control's list of authorized addresses into generated documentation.
 * IsAccessControlList recognizes such controls by their controlType attribute.
 * PrintAccessControlList deserializes the XML held in the dataSource attribute into
 * AuthedAddressesInfo and adds one document variable per address entry.
 */
using System;
using System.Text;
using System.Xml.Linq;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.UtilityLib;
using static TORBEVEX.ConfigurationController.LanguageProxy;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.Printing
{
    public class AccessControlListPrinter
    {
        private readonly DocumentationBuilder _builder;

        public AccessControlListPrinter(DocumentationBuilder builder)
        {
            _builder = builder;
        }


        public static bool IsAccessControlList(XElement controlData)
        {
            // A missing controlType attribute gives false instead of reading a value that is not
            // there.
            if (controlData.Attribute("controlType") != null && controlData.Attribute("controlType").Value == "AuthedAddressList")
            {
                return true;
            }

            return false;
        }

        
        public void PrintAccessControlList(XElement controlDataContainer, XElement parent)
        {
            var authedAddresses = ExtractActualControlData(controlDataContainer);
            if (authedAddresses == null)
                return;

            // This zero-based counter is appended to the localized label, so entries are named
            // "<label> 0", "<label> 1" and so on, in list order.
            var count = 0;
            foreach (var authedAddress in authedAddresses.AuthedAddresses)
            {
                var addressString = new StringBuilder();
                addressString.AppendFormat(
                    "IP address:{0}    'enable subnet':{1}    'subnet mask':{2}    'enable FTP':{3}    'enable HTTP':{4}    'enable SNMP':{5}    'enable EIP':{6}",
                    authedAddress.IpAddress, authedAddress.EnableSubnet,
                    authedAddress.SubnetMask, authedAddress.EnableFtp,
                    authedAddress.EnableHttp, authedAddress.EnableSnmp,
                    authedAddress.EnableEip);

                _builder.AddDocumentVariable(LanguageSupport.GetNlsString("CONFIG_SECURITY_AUTHED_ADDRESS") + " " + count,
                    addressString.ToString(), "");
                count++;
            }
        }


        private AuthedAddressesInfo ExtractActualControlData(XElement controlData)
        {
            // Expects a dataSource attribute holding the serialized AuthedAddressesInfo as XML
            // text.
            var data = controlData.Attribute("dataSource").Value;
            var authedAddresses =
                (AuthedAddressesInfo)FxmXmlSerializer.Deserialize(typeof(AuthedAddressesInfo), data);
            return authedAddresses;
        }
    }
}
