/*
 * Builds the generated CET process-data model from the controller's CIP connections.
 * GetProcessData fills the master from DTM information and calls GetConnections, which makes one
 * Connection per CIP connection with its assembly descriptions and its devices. Only the first
 * connection also gets the CXM IO, built from a fixed range of input-assembly members moved by a
 * constant offset, plus chosen status bits. Device signals are grouped per device with offsets
 * packed from zero, bit members nested under the member before them, and a per-device health
 * signal split into its own IO. The set of devices that already got a health signal belongs to the
 * instance and is never cleared, so the output depends on connection order and on earlier calls.
 */
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.CipDatatypes;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using TORBEVEX.GeneratedDataModel.CetProcessData;
using TORBEVEX.UtilityLib;
using GeneratedSignal = TORBEVEX.GeneratedDataModel.CetProcessData.Signal;
using GeneratedAssembly = TORBEVEX.GeneratedDataModel.CetProcessData.Assembly;
using GeneratedIO = TORBEVEX.GeneratedDataModel.CetProcessData.IO;

namespace TORBEVEX.ConfigurationController.Cet.ProcessData
{
    /// <summary>
    /// Holds no per-call state except the health-signal device list, so a new instance gives a
    /// fresh result while a reused one skips health signals for devices it has already handled.
    /// </summary>
    public class ProcessDataProvider
    {
        private const string HealthSignalTag = "HEALTH";
        private const int CXM_PROCESS_DATA_SIGNAL_START_OFFSET = 184;    // Start address of cip input assembly process data (excluding messaging bytes) used by cxm internally

        private readonly ConfigurationController _configurationController;
        private readonly List<FxmCipConnection> _cipConnections;
        /// <summary>
        /// Device IDs that have already been handled for a health signal, whether or not one was
        /// found; it is filled by GetDevices and never cleared.
        /// </summary>
        private readonly List<string> _hasHealthSignalDeviceIds;

        public ProcessDataProvider(ConfigurationController configurationController)
        {
            _configurationController = configurationController;
            // The connection list is read from the controller once, at construction.
            // GetConnections walks it in order, and GetCxmInputSignals reads its element 0
            // directly.
            _cipConnections = _configurationController.ProcessData.CipConnections;
            _hasHealthSignalDeviceIds = new List<string>();
        }

        /// <summary>
        /// Builds the whole model in one pass. The connections are built inside the object
        /// initializer, so the health-signal state in _hasHealthSignalDeviceIds is updated by this
        /// call.
        /// </summary>
        public TORBEVEX.GeneratedDataModel.CetProcessData.ProcessData GetProcessData()
        {
            DtmInformation dtmInformation = _configurationController.DtmInformationHandler.GetDtmInfo();

            return new TORBEVEX.GeneratedDataModel.CetProcessData.ProcessData
            {
                schemaVersion = decimal.One,
                TopologyInformation = new TopologyInformation
                {
                    Master = new Master
                    {
                        byteOrder = MasterByteOrder.MOTOROLA_LITTLE,    //CXM is little endian
                        descriptor = dtmInformation.Descriptor,
                        id = dtmInformation.Id,
                        tag = dtmInformation.Tag,
                        Connection = GetConnections()
                    }
                }
            };
        }

        /// <summary>
        /// The connection signature comes from the global control parameters and is the same for
        /// every connection. Assemblies and devices come from each connection itself.
        /// </summary>
        private List<Connection> GetConnections()
        {
            SingleEntryPointHandler singleEntryPointHandler = _configurationController.CetControlInterfaceHandler.GetSingleEntryPointHandler();
            CetControlParameter cetControlParameter =
                CetControlParameterConverter.Convert(singleEntryPointHandler.GetGlobalControlParameters());

            List<Connection> lstCxmConnections = new List<Connection>();
            // Only the connection at the head of the list gets the CXM IO. Later connections leave
            // IOs as the Connection initializer left them.
            bool isFirstConnection = true;
            foreach (FxmCipConnection fxmCipConnection in _cipConnections)
            {
                //Adding connection details
                Connection connection = new Connection
                {
                    connectionId = fxmCipConnection.ConnectionId,
                    connectionSignature = cetControlParameter.ConnectionSignature,
                    task = fxmCipConnection.Task,
                    Assemblies = GetAssemblies(fxmCipConnection),
                    Devices = GetDevices(fxmCipConnection)
                };

                //Adding IO's for first connection in cxm
                if (isFirstConnection)
                {
                    // GetCxmIos ignores the connection passed here for its signals and reads
                    // _cipConnections[0]. That is the same connection only because this branch
                    // runs on the first loop pass.
                    connection.IOs.IO = GetCxmIos(fxmCipConnection);
                    isFirstConnection = false;
                }

                //Adding connection to all connection list
                lstCxmConnections.Add(connection);
            }

            return lstCxmConnections;
        }

        /// <summary>
        /// Input comes before output in the result, and a missing assembly is simply left out, so
        /// the list holds zero, one or two entries.
        /// </summary>
        private List<GeneratedAssembly> GetAssemblies(FxmCipConnection cipConnection)
        {
            List<GeneratedAssembly> lstGeneratedAssemblies = new List<GeneratedAssembly>();
            if (cipConnection.InputAssembly != null)
            {
                lstGeneratedAssemblies.Add(GetAssemblyInfo(cipConnection.InputAssembly));
            }
            if (cipConnection.OutputAssembly != null)
            {
                lstGeneratedAssemblies.Add(GetAssemblyInfo(cipConnection.OutputAssembly));
            }
            return lstGeneratedAssemblies;
        }

        /// <summary>
        /// The signature is written with the invariant culture, so the text does not change with
        /// the machine's regional settings.
        /// </summary>
        private GeneratedAssembly GetAssemblyInfo(FxmAssembly fxmAssembly)
        {
            return new GeneratedAssembly
            {
                channelType = fxmAssembly.IsInputAssembly
                    ? AssemblyChannelType.INPUT
                    : AssemblyChannelType.OUTPUT,
                channelReference = fxmAssembly.CorrespondingChannelId,
                assemblySignature = fxmAssembly.Signature.ToString(CultureInfo.InvariantCulture)
            };
        }

        //Parse and get IO's only for the first connection as CXM doesn't support multiple connection
        private List<GeneratedIO> GetCxmIos(FxmCipConnection cipConnection)
        {
            // With no input assembly the list is empty. Otherwise it has one INPUT IO with a fresh
            // GUID id, so the id differs on every run.
            List<GeneratedIO> lstIos = new List<GeneratedIO>();
            if (cipConnection.InputAssembly != null)
            {
                lstIos.Add(new GeneratedIO()
                {
                    id = System.Guid.NewGuid().ToString(),
                    tag = "INPUT_DATA",
                    signalType = IOSignalType.INPUT,
                    Signal = GetCxmInputSignals()
                });
            }
            return lstIos;
        }

        //Parse and get signals which have to be exposed for cxm control purposes
        private List<GeneratedSignal> GetCxmInputSignals()
        {
            // An empty connection list or a first connection without an input assembly gives an
            // empty signal list, not an error.
            List<GeneratedSignal> lstCxmInputSignals = new List<GeneratedSignal>();
            if (_cipConnections.Count == 0)
            {
                return lstCxmInputSignals;
            }

            FxmAssembly fxmInputAssembly = _cipConnections[0].InputAssembly;
            if (fxmInputAssembly == null)
            {
                return lstCxmInputSignals;
            }
            //adding signals for grey-out; these signals are not actual members of input assembly; they are mapped from different inputs instance attributes
            FxmAssemblyMember fxmAssemblyMemberHealthInformation = fxmInputAssembly.Members.Find(member => member.Definition.Identifier == "INPUT_ASSEM_1_BLOCK_1_DIAGNOSTIC");
            // The health signal is added only when the diagnostic member exists. It is a BOOL
            // placed at CXM bit offset 0, not at the member's assembly position.
            if (fxmAssemblyMemberHealthInformation != null)
            {
                GeneratedSignal healthInformationSignal = new GeneratedSignal()
                {
                    id = fxmAssemblyMemberHealthInformation.Definition.Identifier,
                    tag = HealthSignalTag,
                    bitOffset = 0,
                    bitOffsetSpecified = true ,
                    iecDataType = SignalIecDataType.BOOL,
                    iecDataTypeSpecified = true,
                    descriptor = "Global IO HEALTH: 1 (OK); 0 (NOK) when : A fault is reported by FB Health; A wrong IO signature is detected."
                };
                lstCxmInputSignals.Add(healthInformationSignal);
            }
            
            // The exposed range runs from DEVICE_NAME to SYSLOG_STATUS inclusive, in member list
            // order. If either is missing, FindIndex returns -1 and the loop condition stops at
            // once; if SYSLOG_STATUS comes before DEVICE_NAME, nothing is added.
            int startIndex = fxmInputAssembly.Members.FindIndex(member => member.Definition.Identifier == "DEVICE_NAME");
            int endIndex = fxmInputAssembly.Members.FindIndex(member => member.Definition.Identifier == "SYSLOG_STATUS");
            // Each member's assembly Position is moved by CXM_PROCESS_DATA_SIGNAL_START_OFFSET.
            // For example, a member at Position 192 gets bitOffset 8, and one at 200 gets 16.
            for (int i = startIndex; i >= 0 && i <= endIndex; i++)
            {
                // Bit members are skipped here because only ETH_STATUS and SERVICE_STATUS expose
                // bits, and those bits are made below from the parent's offset.
                if (fxmInputAssembly.Members[i].IsBitVariable)
                {
                    continue;
                }
                string signalIdentifier = fxmInputAssembly.Members[i].Definition.Identifier;
                GeneratedSignal newSignal = new GeneratedSignal()
                {
                    id = signalIdentifier,
                    tag = fxmInputAssembly.Members[i].Definition.Tag,
                    bitOffset = fxmInputAssembly.Members[i].Position - CXM_PROCESS_DATA_SIGNAL_START_OFFSET,  // Position = input assembly offset; bit offset = cxm internal offset
                    bitOffsetSpecified = true,
                    descriptor = fxmInputAssembly.Members[i].Definition.Comment,
                };

                //If all the bit signals of one of byte variable ETH_STATUS or SERVICE_STATUS are required then following if conditions have to be modified to create an individual bit members or to just parse and expose
                //needed bit signals
                if (signalIdentifier == "ETH_STATUS")
                {
                    // The children use the parent's rebased offset, not the assembly position, so
                    // they stay in the CXM offset space.
                    newSignal.Signals.Signal = CreateCxmInputBoolSignalsForEthStatus(newSignal.bitOffset);
                }
                else if (signalIdentifier == "SERVICE_STATUS")
                {
                    newSignal.Signals.Signal = CreateCxmInputBoolSignalsForServiceStatus(newSignal.bitOffset);
                }
                lstCxmInputSignals.Add(newSignal);
            }
            return lstCxmInputSignals;
        }

        //Create signals only for needed bits in ETH_STATUS
        private List<GeneratedSignal> CreateCxmInputBoolSignalsForEthStatus(uint ethStatusOffset)
        {
            // Offsets are relative to the ETH_STATUS start. With ETH_STATUS at 8, PORT1_LINK is at
            // 8, RPI_CHANGE at 12, and REDUNDANCY_STATUS, REDUNDANCY_OWNER and GLOBAL_STATUS at
            // 13, 14 and 15. Bits 1 to 3 are not exposed.
            return new List<GeneratedSignal>()
            {
                new GeneratedSignal()
                {
                    id = "PORT1_LINK",
                    tag = "PORT1_LINK",
                    bitOffset = ethStatusOffset + 0,
                    bitOffsetSpecified = true,
                    descriptor = "Link up/down for Ethernet port 1"
                },
                new GeneratedSignal()
                {
                    id = "RPI_CHANGE",
                    tag = "RPI_CHANGE",
                    bitOffset = ethStatusOffset + 4,
                    bitOffsetSpecified = true,
                    descriptor = "EtherNet/IP RPI Change in Progress"
                },
                new GeneratedSignal()
                {
                    id = "REDUNDANCY_STATUS",
                    tag = "REDUNDANCY_STATUS",
                    bitOffset = ethStatusOffset + 5,
                    bitOffsetSpecified = true,
                    descriptor = "Backup path available (0: not available, 1: available)"
                },
                new GeneratedSignal()
                {
                    id = "REDUNDANCY_OWNER",
                    tag = "REDUNDANCY_OWNER",
                    bitOffset = ethStatusOffset + 6,
                    bitOffsetSpecified = true,
                    descriptor = "Redundant owner is present"
                },
                new GeneratedSignal()
                {
                    id = "GLOBAL_STATUS",
                    tag = "GLOBAL_STATUS",
                    bitOffset = ethStatusOffset + 7,
                    bitOffsetSpecified = true,
                    descriptor = "0: one or more services not operating normally / 1: all operational"
                },
            };
        }

        //Create signals only for needed bits in SERVICE_STATUS
        private List<GeneratedSignal> CreateCxmInputBoolSignalsForServiceStatus(uint serviceStatusOffset)
        {
            // Offsets are relative to the SERVICE_STATUS start. With the byte at 16, SNTP is at
            // 17, SNMP at 19, and FDR, FIRMWARE_UPGRADE, WEB_PAGE and EVENT_LOG_STATUS at 20 to
            // 23. Bits 0 and 2 are not exposed.
            return new List<GeneratedSignal>()
            {
                new GeneratedSignal()
                {
                    id = "SNTP_SERVICE",
                    tag = "SNTP_SERVICE",
                    bitOffset = serviceStatusOffset + 1,
                    bitOffsetSpecified = true,
                    descriptor = "0: service not operating normally / 1: service operating normally or disabled"
                },
                new GeneratedSignal()
                {
                    id = "SNMP_SERVICE",
                    tag = "SNMP_SERVICE",
                    bitOffset = serviceStatusOffset +3,
                    bitOffsetSpecified = true,
                    descriptor = "0: service not operating normally / 1: service operating normally or disabled"
                },
                new GeneratedSignal()
                {
                    id = "FDR_SERVICE",
                    tag = "FDR_SERVICE",
                    bitOffset = serviceStatusOffset + 4,
                    bitOffsetSpecified = true,
                    descriptor = "0: unable to download PRM file / 1: service operating normally or disabled"
                },
                new GeneratedSignal()
                {
                    id = "FIRMWARE_UPGRADE",
                    tag = "FIRMWARE_UPGRADE",
                    bitOffset = serviceStatusOffset + 5,
                    bitOffsetSpecified = true,
                    descriptor = "0: Firmware Upgrade unauthorized / 1: service is operating normally"
                },
                new GeneratedSignal()
                {
                    id = "WEB_PAGE",
                    tag = "WEB_PAGE",
                    bitOffset = serviceStatusOffset + 6,
                    bitOffsetSpecified = true,
                    descriptor = "0: no web page available / 1: service is operating normally or disabled"
                },
                new GeneratedSignal()
                {
                    id = "EVENT_LOG_STATUS",
                    tag = "EVENT_LOG_STATUS",
                    bitOffset = serviceStatusOffset + 7,
                    bitOffsetSpecified = true,
                    descriptor = "0: event log service not operating normally / 1: event log service operating normally or disabled"
                },
            };
        }

        /// <summary>
        /// Maps every member that is not device data to a signal at its raw assembly Position, with
        /// no CXM offset, and with default value "0".
        /// </summary>
        private List<GeneratedSignal> GetCxmAssemblyMembers(FxmAssembly fxmAssembly)
        {
            List<GeneratedSignal> lstGeneratedSignals = new List<GeneratedSignal>();
            lstGeneratedSignals.AddRange(fxmAssembly.Members.Where(fxmAssemblyMember => !fxmAssemblyMember.IsDeviceData).Select(fxmAssemblyMember => new GeneratedSignal()
            {
                id = fxmAssemblyMember.Definition.Identifier,
                tag = fxmAssemblyMember.Definition.Tag,
                bitOffset = fxmAssemblyMember.Position,
                bitOffsetSpecified = true,
                defaultValue = "0",
                descriptor = fxmAssemblyMember.Definition.Comment
            }));

            return lstGeneratedSignals;
        }

        /// <summary>
        /// Builds one Device per distinct device ID across both assemblies. The union keeps output
        /// IDs first, then input IDs not already present, and that order is the order of the
        /// result.
        /// </summary>
        private List<Device> GetDevices(FxmCipConnection cipConnection)
        {
            List<Device> lstGeneratedDevices = new List<Device>();
            List<string> lstInputDeviceIds = new List<string>();
            List<string> lstOutputDeviceIds = new List<string>();

            Dictionary<string, string> dictDeviceIdToDatatypeName = new Dictionary<string, string>();
            if (cipConnection.InputAssembly != null)
            {
                lstInputDeviceIds = cipConnection.InputAssembly.DeviceIds;
                // Maps an input device ID to the identifier of its health signal. It is read only
                // for devices handled for the first time.
                dictDeviceIdToDatatypeName = cipConnection.InputAssembly.DeviceHealthInfo;
            }

            if (cipConnection.OutputAssembly != null)
            {
                lstOutputDeviceIds = cipConnection.OutputAssembly.DeviceIds;
            }

            List<string> lstUniqueDeviceIds = lstOutputDeviceIds.Union(lstInputDeviceIds).ToList();

            // ToDictionary throws on a repeated ID, so each assembly's DeviceIds must be distinct.
            Dictionary<string, List<GeneratedSignal>> dictDeviceInputAssemblyMembers =
                lstInputDeviceIds.ToDictionary(deviceId => deviceId, deviceId => new List<GeneratedSignal>());

            foreach (string deviceId in lstInputDeviceIds)
            {
                // The device is marked as handled even when no health identifier is found. A
                // device that shows up again in a later connection, or in a later GetProcessData
                // call on this instance, gets no health signal.
                if (!_hasHealthSignalDeviceIds.Contains(deviceId))
                {
                    dictDeviceIdToDatatypeName.TryGetValue(deviceId, out string healthSignalIdentifier);
                    if (!string.IsNullOrEmpty(healthSignalIdentifier))
                    {
                        // The health signal is put first with BitLength 8 so that
                        // GetDeviceAssemblyMembers packs the device's data after it. The first
                        // data member then starts at bit offset 8, not 0.
                        dictDeviceInputAssemblyMembers[deviceId].Add(new GeneratedSignal()
                        {
                            id = healthSignalIdentifier,
                            tag = HealthSignalTag,
                            bitOffset = 0,
                            bitOffsetSpecified = true,
                            BitLength = 8
                        });
                    }

                    _hasHealthSignalDeviceIds.Add(deviceId);
                }
            }

            Dictionary<string, List<GeneratedSignal>> dictDeviceOutputAssemblyMembers =
                lstOutputDeviceIds.ToDictionary(deviceId => deviceId, deviceId => new List<GeneratedSignal>());

            if (cipConnection.InputAssembly != null)
            {
                // Health signals must already be in the lists before this call, because the
                // packing reads the last signal in each list.
                dictDeviceInputAssemblyMembers = GetDeviceAssemblyMembers(cipConnection.InputAssembly, dictDeviceInputAssemblyMembers);
            }

            if (cipConnection.OutputAssembly != null)
            {
                dictDeviceOutputAssemblyMembers = GetDeviceAssemblyMembers(cipConnection.OutputAssembly, dictDeviceOutputAssemblyMembers);
            }

            foreach (var deviceId in lstUniqueDeviceIds)
            {
                var device = new Device();

                // Every device ID must match a slave device in the topology. Otherwise dev is null
                // and the next line throws.
                SlaveDeviceModel dev = _configurationController.ConfigurationModel.TopologyConfiguration.SlaveDevices.FirstOrDefault(slaveDevice => slaveDevice.DeviceInfo.Id == deviceId);
               var deviceTypeNameObj = ParameterProvider.Instance.GetValue(dev.IoModel.GetWorkingCopy().ParameterAccess,
                    "ParameterStructureName" + dev.IoModel.Id);
               var tagNameObj = ParameterProvider.Instance.GetValue(dev.IoModel.GetWorkingCopy().ParameterAccess,
                    "ParameterVariableName" + dev.IoModel.Id);
                
                device.id = deviceId;
                // Removes only the first "T_" found, wherever it is in the name. For example,
                // "T_MOTOR" becomes "MOTOR", while a name with no "T_" stays unchanged.
                Regex rgx = new Regex(Regex.Escape("T_"));
                string deviceTypeName = rgx.Replace(deviceTypeNameObj.ToString(),"", 1);
                device.typeName = deviceTypeName;
                device.tag = tagNameObj.ToString();
                device.descriptor = "";
                device.byteOrder = "0";

                if (lstInputDeviceIds.Contains(deviceId))
                {
                    // The health signal is moved out of the input list into its own IO with an
                    // empty tag. The inputData IO keeps its data at the offsets it was given while
                    // the health byte was still counted, for example starting at 8.
                    List<GeneratedSignal> healthSignals =
                        dictDeviceInputAssemblyMembers[deviceId].Where(signal => signal.tag == HealthSignalTag).ToList();
                    if (healthSignals.Count > 0)
                    {
                        dictDeviceInputAssemblyMembers[deviceId].RemoveAll(signal => signal.tag == HealthSignalTag);
                        var healthIo = new GeneratedIO()
                        {
                            id = System.Guid.NewGuid().ToString(),
                            tag = "",
                            signalType = IOSignalType.INPUT,
                            Signal = healthSignals
                        };
                        // IO order per device is the health IO if present, then inputData, then
                        // outputData, following which assemblies list the device.
                        device.Item.IO.Add(healthIo);
                    }

                    var inputIo = new GeneratedIO()
                    {
                        id = System.Guid.NewGuid().ToString(),
                        tag = "inputData",
                        signalType = IOSignalType.INPUT,
                        Signal = dictDeviceInputAssemblyMembers[deviceId]
                    };
                    device.Item.IO.Add(inputIo);
                }
                if (lstOutputDeviceIds.Contains(deviceId))
                {
                    var outputIo = new GeneratedIO()
                    {
                        id = System.Guid.NewGuid().ToString(),
                        tag = "outputData",
                        signalType = IOSignalType.OUTPUT,
                        Signal = dictDeviceOutputAssemblyMembers[deviceId]
                    };
                    device.Item.IO.Add(outputIo);
                }

                lstGeneratedDevices.Add(device);
            }

            return lstGeneratedDevices;
        }

        /// <summary>
        /// Changes the given lists in place and returns the same dictionary. Every device-data
        /// member's DeviceId must be a key, or the indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, List<GeneratedSignal>> GetDeviceAssemblyMembers(FxmAssembly fxmAssembly, Dictionary<string, List<GeneratedSignal>> assemblyMembersDictionary)
        {
            foreach (var fxmAssemblyMember in fxmAssembly.Members)
            {
                uint bitOffset = 0;
                if (!fxmAssemblyMember.IsDeviceData)
                {
                    continue;
                }

                var deviceData = assemblyMembersDictionary[fxmAssemblyMember.DeviceId];
                // Non-bit members are packed one after another per device, ignoring gaps in the
                // assembly. For example, after a health signal at 0 with length 8, a 16-bit member
                // lands at 8 and the next at 24.
                if (deviceData.Count != 0)
                {
                    var previousMember = deviceData[deviceData.Count - 1];
                    bitOffset = previousMember.bitOffset + previousMember.BitLength;
                }
       
                // A bit member is nested under the device's last top-level signal, not added to
                // the list. A bit member for a device whose list is still empty makes the index -1
                // and throws.
                if (fxmAssemblyMember.IsBitVariable)
                {
                    GeneratedSignal previousMemberSignal = deviceData[deviceData.Count - 1];
                    GeneratedSignal bitSignal = new GeneratedSignal()
                    {
                        id = fxmAssemblyMember.Definition.Identifier,
                        tag = fxmAssemblyMember.Definition.Tag,
                        bitOffset = previousMemberSignal.bitOffset + (fxmAssemblyMember.Position - previousMemberSignal.FxmAssemblyMemberPosition),
                        bitOffsetSpecified = true,
                        BitLength = fxmAssemblyMember.Definition.BitLength,
                        descriptor = fxmAssemblyMember.Definition.Comment
                    };

                    previousMemberSignal.Signals.Signal.Add(bitSignal);
                }
                else
                {
                    var generatedSignal = new GeneratedSignal()
                    {
                        id = fxmAssemblyMember.Definition.Identifier,
                        tag = fxmAssemblyMember.Definition.Tag,
                        FxmAssemblyMemberPosition = fxmAssemblyMember.Position,
                        bitOffset = bitOffset,
                        bitOffsetSpecified = true,
                        BitLength = fxmAssemblyMember.Definition.BitLength,
                        descriptor = fxmAssemblyMember.Definition.Comment
                    };

                    assemblyMembersDictionary[fxmAssemblyMember.DeviceId].Add(generatedSignal);
                }
            }

            return assemblyMembersDictionary;
        }
    }
}
