/*
 * Builds the list of CIP connections for an I/O export from a set of assemblies. CreateConnections
 * first stores per-export state in fields: the current task, the active profile id, the device
 * identity, the priorities derived from the QoS settings, and a counter restarted at 1. It then
 * pairs each input assembly with an output assembly whose instance id is one higher, and creates
 * output-only connections for the leftovers. Finally it fills in each connection's id, strings,
 * configuration blocks, encoded path, trigger mask and both directional parameter sets. Every
 * private helper reads those fields, so the helpers only give meaningful results after
 * CreateConnections has set them for the current export.
 */
using System.Collections.Generic;
using System.Linq;
using TORBEVEX.ConfigurationController.Cet;
using TORBEVEX.CipDatatypes;
using TORBEVEX.ConfigurationDataTypes;
using Zallanex.CIPLibrary.Communication.Cip.Util;
using System;
using TORBEVEX.UtilityLib;
using TORBEVEX.GeneratedDataModel.CetDtmProfile;
using Fdt.Dtm.Network.Cip.ConnectionParams;
using Fdt.Dtm.Network.Cip;
using TORBEVEX.Exceptions;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport
{
    public class CipConnectionCreator
    {
        /// <summary>
        /// Set at the start of each CreateConnections call; the vendor id, device type, product
        /// code and revisions written into every connection path come from this identity.
        /// </summary>
        private DeviceIdentInfo _deviceIdentInfo;
        private PlcTask _currentTask;
        /// <summary>
        /// Taken from the first entry of the active profile. It decides which profile check below
        /// matches and so which trigger mask is used.
        /// </summary>
        private ProfileID _activeProfileId;
        /// <summary>
        /// Derived from the global QoS control parameters: the output priority is used for
        /// originator-to-target and the input priority for target-to-originator. One export shares
        /// the same values across all of its connections.
        /// </summary>
        private ConnectionPriority _supportedO2TConnectionPriorities;
        private ConnectionPriority _supportedT2OConnectionPriorities;
        private uint _currentConnectionIndex; // Reset to 1 for every export, so the index is unique within one export
        private readonly ConfigurationController _configurationController;

        public CipConnectionCreator(ConfigurationController configurationController)
        {
            _configurationController = configurationController;
        }

        public List<FxmCipConnection> CreateConnections(List<FxmAssembly> assemblies)
        {
            // The task name goes into each connection's Task and id, and its RPI values feed both
            // parameter sets.
            _currentTask = _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetCurrentTask();

            var profile = _configurationController.CetControlInterfaceHandler.GetDtmProfileHandler().GetActiveProfile();
            _activeProfileId = profile.ActiveProfile[0].id;

            // Restarting here keeps ids from continuing the numbering of an earlier export run by
            // the same instance.
            _currentConnectionIndex = 1;
            _deviceIdentInfo = SettingFileAccess.SettingsReader.GetDeviceIdentityInfo();

            var controlParameters = _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler().GetGlobalControlParameters();
            var convertedControlParameters = CetControlParameterConverter.Convert(controlParameters);
            _supportedO2TConnectionPriorities = ConvertToConnectionPriority(convertedControlParameters.QoSPriorityForOutput);
            _supportedT2OConnectionPriorities = ConvertToConnectionPriority(convertedControlParameters.QoSPriorityForInput);

            var connections = new List<FxmCipConnection>();

            // Iterate over all input assemblies and create an IO connection if there is a corresponding output assembly which 
            // has an instanceId that is one higher than the instanceId of the current input assembly.
            var inputAssemblies = assemblies.Where(item => item.IsInputAssembly).ToList();
            // This list is changed in place: matched outputs are removed as inputs are processed,
            // so afterwards it holds only the outputs no input claimed.
            var remainingOutputAssemblies = assemblies.Where(item => !item.IsInputAssembly).ToList();
            // Every input produces one connection, even without a matching output. Example: inputs
            // 100 and 102 with outputs 101 and 150 give (100, 101) as index 1 and (102, none) as
            // index 2, and later (none, 150) as index 3. Paired and input-only connections
            // therefore always get lower indices than output-only ones.
            inputAssemblies.ForEach(inputAssembly =>
            {
                connections.Add(CreateConnectionForIoAssemblies(inputAssembly, remainingOutputAssemblies));
            });

            // Create an Output-only connection for all remaining unconnected output assemblies
            remainingOutputAssemblies.ForEach(outputAssembly =>
            {
                connections.Add(CreateConnectionForOutputAssembly(outputAssembly));
            });

            // Set up the connection configuration for all connections
            connections.ForEach(connection => SetConnectionConfiguration(connection));

            return connections;
        }

        /// <summary>
        /// Maps the QoS setting to a connection priority. For example, Schedule yields
        /// EthernetIp_CipTransport, while any value other than Urgent, Schedule or High falls back
        /// to EthernetIp_RealTime, the same as Urgent.
        /// </summary>
        private ConnectionPriority ConvertToConnectionPriority(QosPriority qosPriority)
        {
            switch (qosPriority)
            {
                case QosPriority.Urgent:
                    return ConnectionPriority.EthernetIp_RealTime;
                case QosPriority.Schedule:
                    return ConnectionPriority.EthernetIp_CipTransport;
                case QosPriority.High:
                    return ConnectionPriority.EthernetIp_NetworkTransport;
                default:
                    return ConnectionPriority.EthernetIp_RealTime;
            }
        }

        private FxmCipConnection CreateConnectionForIoAssemblies(FxmAssembly inputAssembly, List<FxmAssembly> remainingOutputAssemblies)
        {
            var outputAssembly = FindCorrespondingOutputAssembly(inputAssembly, remainingOutputAssemblies);
            // Removing the match keeps it from also receiving an output-only connection in the
            // second pass.
            if (outputAssembly != null)
                remainingOutputAssemblies.Remove(outputAssembly);

            var connection = new FxmCipConnection()
            {
                InputAssembly = inputAssembly,
                OutputAssembly = outputAssembly,
                Task = _currentTask.Name,
                Index = _currentConnectionIndex
            };
            // The counter is incremented after use, so indices run 1, 2, 3 in creation order
            // across both creation methods.
            _currentConnectionIndex++;

            return connection;
        }

        private FxmAssembly FindCorrespondingOutputAssembly(FxmAssembly inputAssembly, IEnumerable<FxmAssembly> remainingOutputAssemblies)
        {
            // The subtraction is done in int arithmetic, so an output below the input gives a
            // negative difference rather than wrapping around. If several outputs match, the first
            // in list order wins.
            return remainingOutputAssemblies.FirstOrDefault(outputAssembly => outputAssembly.InstanceId - inputAssembly.InstanceId == 1);
        }

        private FxmCipConnection CreateConnectionForOutputAssembly(FxmAssembly outputAssembly)
        {
            var connection = new FxmCipConnection()
            {
                InputAssembly = null,
                OutputAssembly = outputAssembly,
                Task = _currentTask.Name,
                Index = _currentConnectionIndex
            };
            _currentConnectionIndex++;

            return connection;
        }

        /// <summary>
        /// Each step writes its own property, and none reads a property written by another step.
        /// All steps read only Index, the assemblies or the shared fields.
        /// </summary>
        private void SetConnectionConfiguration(FxmCipConnection connection)
        {
            SetConnectionId(connection);
            SetConnectionNameString(connection);
            SetConnectionHelpString(connection);
            SetConnectionConfig1(connection);
            SetConnectionConfig2(connection);
            SetConnectionPath(connection);
            SetConnectionTriggerAndTransport(connection);
            SetConnectionO2TParameters(connection);
            SetConnectionT2OParameters(connection);
        }

        private void SetConnectionId(FxmCipConnection connection)
        {
            // Example: task name Main with index 2 gives "Main_Connection_2".
            connection.ConnectionId = string.Format("{0}_Connection_{1}", _currentTask.Name, connection.Index);
        }

        private void SetConnectionNameString(FxmCipConnection connection)
        {
            connection.ConnectionNameString = string.Format("Connection-{0} Exclusive owner", connection.Index);
        }

        private void SetConnectionHelpString(FxmCipConnection connection)
        {
            // Example: input 100 with output 101 gives "I/O connection for input assembly 100 and
            // output assembly 101", and an output-only connection to 150 gives "I/O connection for
            // output assembly 150".
            connection.HelpString = "I/O connection for"
                + (connection.InputAssembly != null ? string.Format(" input assembly {0}", connection.InputAssembly.InstanceId) : "")
                + ((connection.InputAssembly != null && connection.OutputAssembly != null) ? " and" : "")
                + (connection.OutputAssembly != null ? string.Format(" output assembly {0}", connection.OutputAssembly.InstanceId) : "");
        }

        /// <summary>
        /// Both configuration blocks are built the same way: constant size 0, format NotSupported,
        /// and empty references.
        /// </summary>
        private void SetConnectionConfig1(FxmCipConnection connection)
        {
            connection.Config1 = new FxmConnectionConfiguration()
            {
                Size = new FxmCipSize()
                {
                    Mode = FxmCipSizeMode.Constant,
                    Constant = 0,
                    ParameterReference = ""
                },
                Format = new FxmCipFormat()
                {
                    Mode = FxmCipFormatMode.NotSupported,
                    IdReference = ""
                }
            };
        }

        private void SetConnectionConfig2(FxmCipConnection connection)
        {
            connection.Config2 = new FxmConnectionConfiguration()
            {
                Size = new FxmCipSize()
                {
                    Mode = FxmCipSizeMode.Constant,
                    Constant = 0,
                    ParameterReference = ""
                },
                Format = new FxmCipFormat()
                {
                    Mode = FxmCipFormatMode.NotSupported,
                    IdReference = ""
                }
            };
        }

        private void SetConnectionPath(FxmCipConnection connection)
        {
            var segments = new List<byte>();

            // Electronic key segment
            segments.AddRange(new byte[] { 0x34, 0x04 });

            // DeviceIdentityInfo
            segments.AddRange(BitOperations.FromUInt16(_deviceIdentInfo.VendorId));
            segments.AddRange(BitOperations.FromUInt16(_deviceIdentInfo.DeviceType));
            segments.AddRange(BitOperations.FromUInt16(_deviceIdentInfo.ProductCode));

            // A zero major revision is written as zero; any other value is written with its top
            // bit set, so 3 becomes 0x83.
            if (_deviceIdentInfo.MajorRevision == 0)
            {
                segments.Add(0x00);
            }
            else
            {
                segments.Add((byte)(_deviceIdentInfo.MajorRevision | 0x80));
            }
            
            segments.Add(_deviceIdentInfo.MinorRevision);

            // Class segment (Assembly, Logical Segment, CLASS 8 Bit Address, Class: 4)
            segments.AddRange(new byte[] { 0x20, 0x04 });

            // Instance segment (Logical Segment, INSTANCE 8 Bit Address, Instance: 100)
            segments.AddRange(new byte[] { 0x24, 0x64 });

            // Target I/O assembly instance ids: output assembly first, then input assembly
            if (connection.OutputAssembly != null)
            {
                segments.AddRange(GenerateAssemblyInstanceIdSegment(connection.OutputAssembly.InstanceId));
            }

            if (connection.InputAssembly != null)
            {
                segments.AddRange(GenerateAssemblyInstanceIdSegment(connection.InputAssembly.InstanceId));
            }

            // The configuration words go into a data segment appended after the instance id
            // segments; the second block is always passed as an empty array here.
            var config1Data = GenerateConfig1Data();
            var config2Data = new ushort[0];
            segments.AddRange(GenerateConnectionConfigurationDataSegment(config1Data, config2Data));

            // BitConverter.ToString yields uppercase hex pairs separated by dashes, such as
            // "34-04"; removing the dashes leaves a continuous string with two characters per
            // byte.
            connection.ConnectionPath = BitConverter.ToString(segments.ToArray()).Replace("-", "");

            // Target and return data connection index: currently 0x00
            connection.ConnectionPath += "00";
        }

        private IEnumerable<byte> GenerateAssemblyInstanceIdSegment(ushort instanceId)
        {
            List<byte> segment = new List<byte>();
            // Ids from 100 to 199 are written in two bytes, so 150 gives 0x2C, 0x96. All other
            // ids, including 0 and anything above 199, take four bytes: 0x2D, a 0x00 byte, then
            // the id through FromUInt16.
            if (instanceId >= 100 &&  instanceId <= 199)
            {
                segment.AddRange(new byte[] { 0x2C, (byte)instanceId });
            }
            else
            {
                segment.AddRange(new byte[] { 0x2D, 0x00 });
                segment.AddRange(BitOperations.FromUInt16(instanceId));
            }
            return segment;
        }

        /// <summary>
        /// Returns the words collected for the active profile; the array's length becomes the first
        /// size count in the configuration data segment.
        /// </summary>
        private ushort[] GenerateConfig1Data()
        {
            List<ushort> config1Data = new List<ushort>();

            if (IsCixrProfile(_activeProfileId))
            {

            }
            else if (IsDixrProfile(_activeProfileId))
            {

            }

            return config1Data.ToArray();
        }

        private bool IsCixrProfile(ProfileID profileId)
        {
            // The profile id is cast to byte before comparing, so only its low eight bits count.
            // The two checks use disjoint value sets, so at most one of them holds.
            return (byte)profileId == 0x04 || (byte)profileId == 0x20 || (byte)profileId == 0x40;
        }

        private bool IsDixrProfile(ProfileID profileId)
        {
            return (byte)profileId == 0x02 || (byte)profileId == 0x08 || (byte)profileId == 0x10;
        }

        private IEnumerable<byte> GenerateConnectionConfigurationDataSegment(ushort[] config1Data, ushort[] config2Data)
        {
            List<byte> result = new List<byte>();

            // The sizes count 16-bit words, not bytes, and each is cast to a byte, as is their
            // sum. Example: 2 words and 0 words give a size byte of 2 followed by 4 data bytes,
            // while two empty arrays give just 0x80, 0x00.
            var config1Size = (byte)(config1Data != null ? config1Data.Count() : 0);
            var config2Size = (byte)(config2Data != null ? config2Data.Count() : 0);
            var requiredConfigSize = (byte)(config1Size + config2Size);


            result.Add(0x80);
            result.Add(requiredConfigSize);

            // Add connection configuration data 1 to result
            if (config1Size > 0 && config1Data != null)
            {
                foreach (ushort item in config1Data)
                {
                    result.AddRange(BitOperations.FromUInt16(item));
                }
            }

            // Add connection configuration data 2 to result
            if (config2Size > 0 && config2Data != null)
            {
                foreach (ushort item in config2Data)
                {
                    result.AddRange(BitOperations.FromUInt16(item));
                }
            }

            // Keeps the segment's length an even number of bytes.
            if (result.Count % 2 != 0)
            {
                result.Add(0x00);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Only the production trigger differs between the profiles, Cyclic or ApplicationObject;
        /// the rest of the mask is identical.
        /// </summary>
        private void SetConnectionTriggerAndTransport(FxmCipConnection connection)
        {
            if (IsCixrProfile(_activeProfileId))
            {
                connection.TriggerAndTransportMask = new TriggerAndTransportMask()
                {
                    SupportedTransportClasses = TriggerAndTransportMask.TransportClass.TransportClass1,
                    SupportedProductionTrigger = ProductionTrigger.Cyclic,
                    IsServer = false,
                    SupportedApplicationType = TriggerAndTransportMask.ApplicationType.IOConnection
                };
            }
            else if (IsDixrProfile(_activeProfileId))
            {
                connection.TriggerAndTransportMask = new TriggerAndTransportMask()
                {
                    SupportedTransportClasses = TriggerAndTransportMask.TransportClass.TransportClass1,
                    SupportedProductionTrigger = ProductionTrigger.ApplicationObject,
                    IsServer = false,
                    SupportedApplicationType = TriggerAndTransportMask.ApplicationType.IOConnection
                };
            }
            else
            {
                // Because this runs for each connection, an unrecognised profile aborts
                // CreateConnections at the first connection and no list is returned. With no
                // assemblies at all, this line is never reached.
                throw new FxmException("Unknown Profile! Expected CixR or DixR profile!");
            }
        }

        private void SetConnectionO2TParameters(FxmCipConnection connection)
        {
            connection.O2TConnectionParameters = new FxmConnectionParameters()
            {
                FixedSizeSupported = false,
                VariableSizeSupported = true,
                SupportedRealTimeTransferFormat = RealTimeTransferFormat.MulticastSend,
                SupportedConnectionTypes = ConnectionType.PointToPoint,
                SupportedConnectionPriorities = _supportedO2TConnectionPriorities,
                Rpi = (uint)(_currentTask.RpiO2T.Value * 1000),
                Size = GenerateO2TConnectionSize(),
                Format = GenerateO2TConnectionFormat(connection)
            };
        }

        private FxmCipSize GenerateO2TConnectionSize()
        {
            return new FxmCipSize()
            {
                Mode = FxmCipSizeMode.Constant,
                Constant = 1400, // Hardcoded to 1400
                ParameterReference = ""
            };
        }

        /// <summary>
        /// Only a connection with an output assembly gets Id mode, referencing that assembly's
        /// channel id; other connections get NotSupported with an empty reference.
        /// </summary>
        private FxmCipFormat GenerateO2TConnectionFormat(FxmCipConnection connection)
        {
            return new FxmCipFormat()
            {
                Mode = connection.OutputAssembly != null ? FxmCipFormatMode.Id : FxmCipFormatMode.NotSupported,
                IdReference = connection.OutputAssembly != null ? connection.OutputAssembly.CorrespondingChannelId : ""
            };
        }

        private void SetConnectionT2OParameters(FxmCipConnection connection)
        {
            // Mirrors the originator-to-target parameters except that the real-time format is
            // NotSupported, the priority comes from the input QoS setting, the RPI comes from
            // RpiT2O, and the format follows the input assembly.
            connection.T2OConnectionParameters = new FxmConnectionParameters()
            {
                FixedSizeSupported = false,
                VariableSizeSupported = true,
                SupportedRealTimeTransferFormat = RealTimeTransferFormat.NotSupported,
                SupportedConnectionTypes = ConnectionType.PointToPoint,
                SupportedConnectionPriorities = _supportedT2OConnectionPriorities,
                Rpi = (uint)(_currentTask.RpiT2O.Value * 1000),
                Size = GenerateT2OConnectionSize(),
                Format = GenerateT2OConnectionFormat(connection)
            };
        }

        private FxmCipSize GenerateT2OConnectionSize()
        {
            return new FxmCipSize()
            {
                Mode = FxmCipSizeMode.Constant,
                Constant = 1400, // Hardcoded to 1400
                ParameterReference = ""
            };
        }

        /// <summary>
        /// Only a connection with an input assembly gets Id mode with that assembly's channel id;
        /// output-only connections get NotSupported with an empty reference.
        /// </summary>
        private FxmCipFormat GenerateT2OConnectionFormat(FxmCipConnection connection)
        {
            return new FxmCipFormat()
            {
                Mode = connection.InputAssembly != null ? FxmCipFormatMode.Id : FxmCipFormatMode.NotSupported,
                IdReference = connection.InputAssembly != null ? connection.InputAssembly.CorrespondingChannelId : ""
            };
        }
    }
}
