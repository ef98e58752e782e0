/*
 * Splits the input and output variables of a list of slave devices into CIP assemblies. Each
 * assembly holds at most MaxAssemblySize bits, headers included. The input and output sides are
 * built separately. Each side opens an assembly with fixed header members and adds devices in list
 * order until the next device no longer fits, then opens another assembly. Afterwards the
 * assemblies get instance ids in input/output pairs (101/102, 111/112, and so on), and any
 * assembly without a partner gets a header-only partner. Counters kept on the instance carry
 * health numbering and first-device ids from one assembly to the next during a build.
 */
using System.Collections.Generic;
using System.Linq;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;
using TORBEVEX.ConfigurationModel.ParameterModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.VariableEditor;
using TORBEVEX.VariableEditor.DataModel;
using TORBEVEX.VariableEditor.Model;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport
{
    /// <summary>
    /// One instance can run several builds, because each build resets all three counters it uses
    /// before reading them.
    /// </summary>
    public class CipAssemblyCreator
    {
        /// <summary>
        /// Limit in bits for one assembly, headers included, which is 1400 bytes. Input assemblies
        /// compare their projected size with it before each device. Output assemblies stop taking
        /// devices once they reach it and also check each device's span against it.
        /// </summary>
        private const uint MaxAssemblySize = 11200;

        private readonly ConfigurationParameterModel _configurationParameterModel;
        /// <summary>
        /// Number used for the next DEVICE_HEALTH_n identifier. It restarts at 1 for each input
        /// build and rises only when a device is accepted, so numbering continues across assemblies
        /// without gaps. Example: if assembly 1 takes five devices, the first health member of
        /// assembly 2 is DEVICE_HEALTH_6.
        /// </summary>
        private uint _createdDeviceHealthCount;
        /// <summary>
        /// Running value given to each input assembly that accepts devices, then raised by the
        /// number of devices it accepted. Example: assembly 1 takes four devices, so it receives 1,
        /// the counter becomes 5, and assembly 2 receives 5.
        /// </summary>
        private byte _inputDataCrossingFirstDeviceId;
        /// <summary>
        /// Output counterpart of the input counter. Each output assembly copies it when the
        /// assembly is created, and it rises by one for each device whose output variables are
        /// placed. Devices without output variables do not move it.
        /// </summary>
        private byte _outputDataCrossingFirstDeviceId;

        /// <summary>
        /// Only keeps the model. The topology is read when the parameterless CreateAssemblies runs,
        /// so the device list is taken at call time.
        /// </summary>
        public CipAssemblyCreator(ConfigurationParameterModel parameterModel)
        {
            _configurationParameterModel = parameterModel;
        }

        public List<FxmAssembly> CreateAssemblies()
        {
            // The slave devices are copied into a list at call time. Their order decides which
            // devices share an assembly and in what order their data is laid out.
            return CreateAssemblies(_configurationParameterModel.TopologyConfiguration.SlaveDevices.ToList());
        }

        public List<FxmAssembly> CreateAssemblies(IList<SlaveDeviceModel> slaveDeviceModels)
        {
            // Each side is built with no knowledge of the other. As a result, the two lists can
            // differ in length, and instance ids are still 0 at this point.
            var inputAssemblies = CreateInputAssemblies(slaveDeviceModels);
            var outputAssemblies = CreateOutputAssemblies(slaveDeviceModels);

            // Must run before the pairing step. Pairing matches assemblies on InstanceId, and
            // every freshly created assembly carries 0.
            SetAssemblyInstanceId(inputAssemblies, outputAssemblies);
            // Can append header-only partners to either list, so the lists are not final until
            // after this call.
            EnsureAssembliesPaired(inputAssemblies, outputAssemblies);

            // Both lists are ordered by FxmAssembly's own comparison. The result lists all input
            // assemblies first, then all output assemblies.
            inputAssemblies.Sort();
            outputAssemblies.Sort();
            return inputAssemblies.Concat(outputAssemblies).ToList();
        }

        #region Input Assembly

        /// <summary>
        /// Always returns at least one assembly, because even an empty device list yields assembly
        /// 1 with its headers and status block. Throws FxmException when a device is rejected by an
        /// assembly after the first one that holds no other device.
        /// </summary>
        private List<FxmAssembly> CreateInputAssemblies(IEnumerable<SlaveDeviceModel> slaveDeviceModels)
        {
            // Resets shared state that CreateBlock3DeviceHealth reads. It must happen before the
            // first health member is created, or numbers would continue from an earlier build.
            _createdDeviceHealthCount = 1;
            _inputDataCrossingFirstDeviceId = 1;
            var inputAssemblies = new List<FxmAssembly>();
            // Working copy. Accepted devices are removed from this list, and the caller's list is
            // not changed.
            var remainingDevices = slaveDeviceModels.ToList();
            var assemblyIndex = (uint)1;
            // Bit size of the device data placed in the previous assemblies. It is subtracted from
            // device variable offsets so the data of the next assembly starts again near its own
            // data area. Example: if assembly 1 took 800 data bits, a variable at bit 1000 is
            // placed 200 bits into assembly 2's data area; if assembly 2 took 900 more, a variable
            // at bit 1700 starts assembly 3's data area.
            uint offsetFromPreviousAssembly = 0;

            // A do-while loop, so the first assembly is created and given its status block even
            // when there are no devices. The empty check right after then leaves the loop.
            do
            {
                var inputAssembly = CreateInputAssemblyWithoutBlock3Data(assemblyIndex);
                inputAssemblies.Add(inputAssembly);
                // Only assembly 1 carries the status block. It is added before any device, so the
                // fit check below already counts its size.
                if (assemblyIndex == 1)
                {
                    AddBlock3StatusFxm(inputAssembly);
                }

                if (!remainingDevices.Any())
                {
                    break;
                }

                // Health members and per-device data are collected first and added to the assembly
                // only after the loop. This is because all health bytes precede all device data in
                // the layout.
                var block3DeviceHealthList = new List<FxmAssemblyMember>();
                var block3DeviceDataList = new List<List<FxmAssemblyMember>>();
                var assignedDeviceModels = new List<SlaveDeviceModel>();

                foreach (var slaveDeviceModel in remainingDevices)
                {
                    // Created before the fit check with the current counter. If the device is
                    // rejected, the counter does not rise, so the device gets the same number in
                    // the next assembly.
                    var deviceHealth = CreateBlock3DeviceHealth();
                    // Positions in these members are still relative. A word's position is its
                    // offset minus the data placed in earlier assemblies, and a bit variable's
                    // position is relative to its word. AddBlock3DeviceData turns them into
                    // assembly positions.
                    var deviceData = CreateBlock3DeviceData(slaveDeviceModel, offsetFromPreviousAssembly);

                    // The first device that does not fit ends this assembly. Later devices are not
                    // tried here even if they are smaller, so device order is kept across
                    // assemblies.
                    if (NeedToCreateNewInputAssembly(inputAssembly, block3DeviceHealthList, block3DeviceDataList, deviceHealth, deviceData))
                    {
                        break;
                    }

                    block3DeviceHealthList.Add(deviceHealth);
                    block3DeviceDataList.Add(deviceData);
                    // Records which health member belongs to which device. Example: a device
                    // accepted as the third device overall maps its id to DEVICE_HEALTH_3.
                    inputAssembly.DeviceHealthInfo.Add(slaveDeviceModel.DeviceInfo.Id, deviceHealth.Definition.Identifier);
                    assignedDeviceModels.Add(slaveDeviceModel);
                    ++_createdDeviceHealthCount;
                }

                // A device that does not fit into an empty assembly without the status block never
                // fits.
                if (assemblyIndex > 1 && !assignedDeviceModels.Any())
                {
                    throw new FxmException($"The input data of device {remainingDevices.First().DeviceInfo.DeviceName} does not fit into one assembly.");
                }

                // An assembly that took no device keeps its default DataCrossingFirstDeviceId and
                // leaves the counter unchanged. This can only be assembly 1, when its status block
                // leaves no room for the first device. The same devices are then tried again in
                // assembly 2.
                if (assignedDeviceModels.Any())
                {
                    inputAssembly.DataCrossingFirstDeviceId = _inputDataCrossingFirstDeviceId;
                    _inputDataCrossingFirstDeviceId += (byte)assignedDeviceModels.Count;
                }

                // Health bytes follow the header (and the status block on assembly 1), one per
                // accepted device. DeviceHealthCount becomes 0 when no device was accepted.
                AddBlock3DeviceHealth(inputAssembly, block3DeviceHealthList);

                // Taken after the health bytes, so the difference below counts only device data.
                // Header, status and health bits do not change what later assemblies subtract from
                // variable offsets.
                var bitOffsetFromPreviousAssembly = inputAssembly.DataBitSize;
                AddBlock3DeviceData(inputAssembly, block3DeviceDataList);
                offsetFromPreviousAssembly += inputAssembly.DataBitSize - bitOffsetFromPreviousAssembly;

                // Removal happens here rather than inside the foreach above. Removing from a List
                // while it is being enumerated makes the next step of that enumeration throw.
                foreach (var assignedDeviceModel in assignedDeviceModels)
                {
                    inputAssembly.DeviceIds.Add(assignedDeviceModel.DeviceInfo.Id);
                    remainingDevices.Remove(assignedDeviceModel);
                }

                ++assemblyIndex;
            }
            while (remainingDevices.Any());

            return inputAssemblies;
        }

        /// <summary>
        /// Adds the tag, Block 1 and the Block 3 header in this fixed order, with members of 32,
        /// 7×16 and 3×16 bits. EnsureAssembliesPaired also uses it to create empty partners, which
        /// therefore have neither a status block nor device data.
        /// </summary>
        private FxmAssembly CreateInputAssemblyWithoutBlock3Data(uint assemblyIndex)
        {
            // InstanceId 0 marks the assembly as not yet numbered until SetAssemblyInstanceId
            // runs. The prefix puts the assembly index into every header identifier, for example
            // INPUT_ASSEM_2_BLOCK_1_LENGTH.
            var inputAssembly = new FxmAssembly() { InstanceId = 0, IsInputAssembly = true };
            var assemblyPrefix = $"INPUT_ASSEM_{assemblyIndex}_";
            AddInputAssemblyTag(inputAssembly, assemblyPrefix);
            AddBlock1(inputAssembly, assemblyPrefix);
            AddBlock3Header(inputAssembly, assemblyPrefix);
            return inputAssembly;
        }

        private void AddInputAssemblyTag(FxmAssembly inputAssembly, string assemblyPrefix)
        {
            // Each member's position is read from DataBitSize when it is added. The order of the
            // Add calls in these builders therefore fixes the layout.
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                32,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "ASS_IN_TAG",
                    name: assemblyPrefix + "ASS_IN_TAG",
                    FxmCipDatatype.Uint,
                    sizeInBit: 32,
                    comment: ""
                )
            ));
        }

        /// <summary>
        /// Seven 16-bit Uint members added in sequence. Inserting, removing or resizing one shifts
        /// every later member, including the device health and data placed after the headers.
        /// </summary>
        private void AddBlock1(FxmAssembly inputAssembly, string assemblyPrefix)
        {
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_1_LENGTH",
                    name: assemblyPrefix + "BLOCK_1_LENGTH",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
                (
                    inputAssembly.DataBitSize,
                    16,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: assemblyPrefix + "BLOCK_1_IDENT",
                        name: assemblyPrefix + "BLOCK_1_IDENT",
                        FxmCipDatatype.Uint,
                        sizeInBit: 16,
                        comment: ""
                    )
                ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_1_STATUS",
                    name: assemblyPrefix + "BLOCK_1_STATUS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_1_SIGNATURE",
                    name: assemblyPrefix + "BLOCK_1_SIGNATURE",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_1_DIAGNOSTIC",
                    name: assemblyPrefix + "BLOCK_1_DIAGNOSTIC",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_1_RESERVED",
                    name: assemblyPrefix + "BLOCK_1_RESERVED",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_1_DATA_FRESHNESS",
                    name: assemblyPrefix + "BLOCK_1_DATA_FRESHNESS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
        }

        /// <summary>
        /// Three 16-bit members. On assembly 1 the status block follows them; after that come the
        /// device health bytes and the device data.
        /// </summary>
        private void AddBlock3Header(FxmAssembly inputAssembly, string assemblyPrefix)
        {
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_3_LENGTH",
                    name: assemblyPrefix + "BLOCK_3_LENGTH",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_3_IDENT",
                    name: assemblyPrefix + "BLOCK_3_IDENT",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            inputAssembly.Members.Add(new FxmAssemblyMember
            (
                inputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_3_STATUS",
                    name: assemblyPrefix + "BLOCK_3_STATUS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
        }

        /// <summary>
        /// Status block added only to the first input assembly. Most members are placed one after
        /// another. Two bytes, ETH_STATUS and SERVICE_STATUS, also get one-bit members that point
        /// inside them. The HasStatusFxm flag is set last.
        /// </summary>
        private void AddBlock3StatusFxm(FxmAssembly inputAssembly)
        {
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    128,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "DEVICE_NAME",
                        name: "DEVICE_NAME",
                        FxmCipDatatype.String,
                        sizeInBit: 128,
                        comment: "Device name of the CXM module"
                    )));     //Device name of the CXM module 
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "CXM_OP_STATE",
                        name: "CXM_OP_STATE",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "Operating mode state"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "CXM_REDUND_STATE",
                        name: "CXM_REDUND_STATE",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "RESERVED"
                    )));     //CXM REDUND STATE  RESERVED
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FB_STATE",
                        name: "FB_STATE",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "CXM operating mode regarding the Fieldbus"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FB_HEALTH",
                        name: "FB_HEALTH",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "CXM diag regarding the Fieldbus"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    128,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SLAVE_PROG_LIST",
                        name: "SLAVE_PROG_LIST",
                        FxmCipDatatype.Word,
                        sizeInBit: 128,
                        comment: "Slave Programmed State (1=Pgmd;0 not cfgd). 1bit/device(i.e. SLAVE_PROG_LIST[0]=abcdefgh; bit a: Prog State for device #8; bit h: Prog State for device #1)"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    128,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SLAVE_LIVE_LIST",
                        name: "SLAVE_LIVE_LIST",
                        FxmCipDatatype.Word,
                        sizeInBit: 128,
                        comment: "Responding State (1=rspg;0=not rspg). 1bit/device(i.e. SLAVE_LIVE_LIST[1]=abcdefgh; bit a: Live State for device #16; bit h: Live State for device #9)"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    128,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SLAVE_DIAG_LIST",
                        name: "SLAVE_DIAG_LIST",
                        FxmCipDatatype.Word,
                        sizeInBit: 128,
                        comment: "Slave Error State (1=Error;0=no). 1bit/device(i.e. SLAVE_DIAG_LIST[2]=abcdefgh; bit a: Diag State for device #24; bit h: Diag State for device #17)"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    128,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SLAVE_WAIT_LIST",
                        name: "SLAVE_WAIT_LIST",
                        FxmCipDatatype.Word,
                        sizeInBit: 128,
                        comment: "Slave Waiting Explicit Order to operate (1=waiting;0=no action). 1bit/device(i.e. SLAVE_WAIT_LIST[2]=abcdefgh; bit a: Wait State for device #24; bit h: Wait State for device #17)"
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    32,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FB_MAX_SCAN",
                        name: "FB_MAX_SCAN",
                        FxmCipDatatype.Uint,
                        sizeInBit: 32,
                        comment: "MAX time period of Field devices scanning, by 100µs resolution."
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    32,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FB_LAST_SCAN",
                        name: "FB_LAST_SCAN",
                        FxmCipDatatype.Uint,
                        sizeInBit: 32,
                        comment: "Last time period of Field devices scanning, by 100µs resolution."
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    32,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FB_MIN_SCAN",
                        name: "FB_MIN_SCAN",
                        FxmCipDatatype.Uint,
                        sizeInBit: 32,
                        comment: "Minimal time period in Field devices scanning, by 100µs resolution."
                    )));
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    16,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "CXM_DISPLAY",
                        name: "CXM_DISPLAY",
                        FxmCipDatatype.Uint,
                        sizeInBit: 16,
                        comment: "For 8 leds A,B,C,D,E,F,G,H , located in: Bits 0,1 = A, Bits 2,3 = B,  Bits 4,5 = C, Bits 6,7 = D ..."
                    )));
            // Captured before ETH_STATUS is added, so it is that byte's start. The bit members
            // below use it plus 0 and 4 to 7, so they point into the byte instead of after it.
            var ethStatusOffset = inputAssembly.DataBitSize;
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    ethStatusOffset,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "ETH_STATUS",
                        name: "ETH_STATUS",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "Ethernet status"
                    ))); //Ethernet status
            // Uses ETH_STATUS's own offset and is flagged IsBitVariable, so this member lies
            // inside that byte rather than being a separate field.
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    ethStatusOffset,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "PORT1_LINK",
                        name: "PORT1_LINK",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "Link up/down for Ethernet port 1"
                    ))
                {
                    IsBitVariable = true,
                }   // Link up/down for Ethernet port 1
                );
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    ethStatusOffset + 4,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "RPI_CHANGE",
                        name: "RPI_CHANGE",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "EtherNet/IP RPI Change in Progress"
                    ))
                {
                    IsBitVariable = true,
                }   // EtherNet/IP RPI Change in Progress
                ); 
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    ethStatusOffset + 5,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "REDUNDANCY_STATUS",
                        name: "REDUNDANCY_STATUS",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "Backup path available (0: not available, 1: available)"
                    ))
                {
                    IsBitVariable = true,
                }   // Backup path available (0: not available, 1: available)
                ); 
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    ethStatusOffset + 6,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "REDUNDANCY_OWNER",
                        name: "REDUNDANCY_OWNER",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "Redundant owner is present"
                    ))
                {
                    IsBitVariable = true,
                }   // Redundant owner is present
                ); 
            inputAssembly.Members.Add(new FxmAssemblyMember(
                    ethStatusOffset + 7,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "GLOBAL_STATUS",
                        name: "GLOBAL_STATUS",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: one or more services not operating normally / 1: all operational"
                    ))
                {
                    IsBitVariable = true,
                }
                );
            // Same pattern for SERVICE_STATUS. Its start is kept so the flags at +1 and +3 to +7
            // fall inside that byte.
            var serviceStatusOffset = inputAssembly.DataBitSize;
            inputAssembly.Members.Add(new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SERVICE_STATUS",
                        name: "SERVICE_STATUS",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "One bit for each user-observable feature"
                    ))); // One bit for each user-observable feature
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    serviceStatusOffset + 1,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SNTP_SERVICE",
                        name: "SNTP_SERVICE",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: service not operating normally / 1: service operating normally or disabled"
                    ))
                {
                    IsBitVariable = true,
                }
                ); // 0: service not operating normally / 1: service operating normally or disabled
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    serviceStatusOffset + 3,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SNMP_SERVICE",
                        name: "SNMP_SERVICE",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: service not operating normally / 1: service operating normally or disabled"
                    ))
                {
                    IsBitVariable = true,
                }
                ); // 0: service not operating normally / 1: service operating normally or disabled
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    serviceStatusOffset + 4,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FDR_SERVICE",
                        name: "FDR_SERVICE",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: unable to download PRM file / 1: service operating normally or disabled"
                    ))
                {
                    IsBitVariable = true,
                }
                ); // 0: unable to download PRM file / 1: service operating normally or disabled
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    serviceStatusOffset + 5,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "FIRMWARE_UPGRADE",
                        name: "FIRMWARE_UPGRADE",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: Firmware Upgrade unauthorized / 1: service is operating normally"
                    ))
                {
                    IsBitVariable = true,
                }
                ); // 0: Firmware Upgrade unauthorized / 1: service is operating normally
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    serviceStatusOffset + 6,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "WEB_PAGE",
                        name: "WEB_PAGE",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: no web page available / 1: service is operating normally or disabled"
                    ))
                {
                        IsBitVariable = true,
                }
                ); // 0: no web page available / 1: service is operating normally or disabled
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    serviceStatusOffset + 7,
                    1,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "EVENT_LOG_STATUS",
                        name: "EVENT_LOG_STATUS",
                        FxmCipDatatype.Bool,
                        sizeInBit: 1,
                        comment: "0: event log service not operating normally / 1: event log service operating normally or disabled"
                    ))
                {
                    IsBitVariable = true,
                }
                );  // 0: event log service not operating normally / 1: event log service operating normally or disabled
            // Plain byte-wide members resume here, each placed at the current DataBitSize after
            // SERVICE_STATUS.
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "ETH_PORT_1_AND_2_STATUS",
                        name: "ETH_PORT_1_AND_2_STATUS",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "Not Applicable for CXM"
                    )));    // Not Applicable for CXM
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "ETH_PORT_3_STATUS",
                        name: "ETH_PORT_3_STATUS",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "Not Applicable for CXM"
                    )));    // Not Applicable for CXM
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "SYSLOG_STATUS",
                        name: "SYSLOG_STATUS",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: "Bit 0 : Set to 1 if the syslog client does not receive the acknowledge of the TCP messages from the syslog server."
                    )));    //Bit 0 : Set to 1 if the syslog client does not receive the acknowledge of the TCP messages from the syslog server.
            inputAssembly.Members.Add(
                new FxmAssemblyMember(
                    inputAssembly.DataBitSize,
                    8,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: "RESERVED",
                        name: "RESERVED",
                        FxmCipDatatype.Uint,
                        sizeInBit: 8,
                        comment: ""
                    )));

            inputAssembly.HasStatusFxm = true;
        }

        /// <summary>
        /// Position 0 is provisional; AddBlock3DeviceHealth sets the real one. The number in the
        /// identifier comes from _createdDeviceHealthCount, not from the device id.
        /// </summary>
        private FxmAssemblyMember CreateBlock3DeviceHealth()
        {
            var identifier = $"DEVICE_HEALTH_{_createdDeviceHealthCount}";
            return new FxmAssemblyMember
            (
                 0,
                 8,
                 new FxmAssemblyMemberDefinition
                 (
                     identifier: identifier,
                     name: identifier,
                     FxmCipDatatype.Uint,
                     sizeInBit: 8,
                     comment: "Diag regarding the Device (Bits[3:0]: \"Wait\", \"Prog\", \"Live\", \"Diag\")"
                 )
            );
        }

        /// <summary>
        /// Returns the device's input words in ascending offset order, each followed by the bit
        /// variables inside it. Returns an empty list when the device has no input page or no
        /// variables. Example: a word at bit 1000 with 800 bits already processed gets relative
        /// position 200.
        /// </summary>
        private List<FxmAssemblyMember> CreateBlock3DeviceData(SlaveDeviceModel device, uint bitOffsetAlreadyProcessed)
        {
            var deviceDataList = new List<FxmAssemblyMember>();
            // Rebuilt from the variable editor's working copy on every call. Nothing is cached
            // between devices or assemblies.
            var deviceVariables = GetDeviceVariables(device, VariablePageType.InputVariable);

            if (!deviceVariables.Any())
            {
                return deviceDataList;
            }

            // Ascending order matters to AddBlock3DeviceData. It places each bit member relative
            // to the last word added before it, so a word's bits must directly follow that word.
            SortVariablesByBitPosition(deviceVariables);
            foreach (var variable in deviceVariables)
            {
                deviceDataList.Add(CreateDeviceDataAssemblyMember(
                   variable,
                   device.DeviceInfo,
                   variable.BitOffset - bitOffsetAlreadyProcessed,
                   variable.BitSize,
                   variable.Comment,
                   VariablePageType.InputVariable
                ));

                // Bit variables come from the separate InputBitVariable page and are matched to
                // this word by offset range.
                var containedBitVariables = FindContainedBitVariables(variable, device, VariablePageType.InputBitVariable);
                SortBitVariablesByBitPosition(containedBitVariables);
                foreach (var containedBitVariable in containedBitVariables)
                {
                    // Bit member positions are made relative to the containing word, whatever was
                    // processed before. Example: word at bit 16, bit variable at bit 19: relative
                    // position 3.
                    var bitOffset = containedBitVariable.BitOffset - variable.BitOffset;
                    // Passed as InputVariable so the identifier gets the ".In." part. Whether the
                    // member is a bit variable follows from the BitVariableInfo type, not from
                    // this argument.
                    deviceDataList.Add(CreateDeviceDataAssemblyMember(
                        containedBitVariable,
                        device.DeviceInfo,
                        bitOffset,
                        containedBitVariable.BitSize,
                        containedBitVariable.Comment,
                        VariablePageType.InputVariable
                    ));
                }
            }

            return deviceDataList;
        }

        /// <summary>
        /// True when adding one more device (its health byte plus its data) would push the assembly
        /// past MaxAssemblySize. Data size is measured as the span between the smallest member
        /// position and the largest member end among accepted and candidate devices, and the minimum
        /// search starts at 0.
        /// </summary>
        private bool NeedToCreateNewInputAssembly(
            FxmAssembly inputAssembly,
            IEnumerable<FxmAssemblyMember> deviceHealthList,
            IEnumerable<List<FxmAssemblyMember>> deviceDataList,
            FxmAssemblyMember newDeviceHealth,
            IEnumerable<FxmAssemblyMember> newDeviceData)
        {
            // Bits already reserved for the health bytes of accepted devices, 8 each. Example:
            // three accepted devices give 24.
            var totalHealthSize = (uint)deviceHealthList.Sum(deviceHealthMember => deviceHealthMember.Size);

            // Positions are unsigned and the search starts at 0, so no member can lower this
            // value. The span below therefore equals the largest member end.
            var minPosition = (uint)0;
            foreach (var deviceDataAssembly in deviceDataList)
            {
                if (deviceDataAssembly.Count > 0)
                {
                    var firstMember = deviceDataAssembly.First();
                    minPosition = minPosition > firstMember.Position ? firstMember.Position : minPosition;

                    // Aggregate visits every member, the first one included, so it alone yields
                    // the minimum over this device's list.
                    minPosition = deviceDataAssembly.Aggregate(minPosition, (current, assemblyMember) => current > assemblyMember.Position ? assemblyMember.Position : current);
                }
            }

            if (newDeviceData.Count() > 0)
            {
                var firstMember = newDeviceData.First();
                minPosition = minPosition > firstMember.Position ? firstMember.Position : minPosition;

                minPosition = newDeviceData.Aggregate(minPosition, (current, assemblyMember) => current > assemblyMember.Position ? assemblyMember.Position : current);
            }

            // A member's end is Position + Size. Bit members carry positions relative to their
            // word, so their small values rarely raise the maximum.
            var maxPosition = minPosition;
            foreach (var deviceDataAssembly in deviceDataList)
            {
                if (deviceDataAssembly.Count > 0)
                {
                    var lastMember = deviceDataAssembly.First();
                    maxPosition = maxPosition > lastMember.Position + lastMember.Size ? maxPosition : lastMember.Position + lastMember.Size;

                    maxPosition = deviceDataAssembly.Aggregate(maxPosition, (current, assemblyMember) => current > assemblyMember.Position + assemblyMember.Size ? current : assemblyMember.Position + assemblyMember.Size);
                }
            }

            if (newDeviceData.Count() > 0)
            {
                var lastMember = newDeviceData.First();
                maxPosition = maxPosition > lastMember.Position + lastMember.Size ? maxPosition : lastMember.Position + lastMember.Size;

                maxPosition = newDeviceData.Aggregate(maxPosition, (current, assemblyMember) => current > assemblyMember.Position + assemblyMember.Size ? current : assemblyMember.Position + assemblyMember.Size);
            }

            // Example: accepted data ending at bit 3000 and candidate data ending at bit 5200 give
            // a totalDataSize of 5200.
            var totalDataSize = maxPosition - minPosition;
            var newDeviceHealthSize = newDeviceHealth.Size;

            // Example: an assembly of 1024 bits, five accepted health bytes (40 bits), a data span
            // of 5200 and 8 bits for the new health byte give 6272. That is not above 11200, so
            // the device is accepted.
            var sizeAfterNewData = inputAssembly.DataBitSize + totalHealthSize + totalDataSize + newDeviceHealthSize;
            if (sizeAfterNewData > MaxAssemblySize)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Health bytes are placed one after another at the current size. Example: an assembly at
        /// 192 bits puts three health bytes at 192, 200 and 208.
        /// </summary>
        private void AddBlock3DeviceHealth(FxmAssembly inputAssembly, List<FxmAssemblyMember> block3DeviceHealthList)
        {
            foreach (var deviceHealthMember in block3DeviceHealthList)
            {
                deviceHealthMember.Position = inputAssembly.DataBitSize;
                inputAssembly.Members.Add(deviceHealthMember);
            }

            inputAssembly.DeviceHealthCount = (uint)block3DeviceHealthList.Count;
        }

        /// <summary>
        /// Converts relative positions into assembly positions. Words are shifted by the size the
        /// assembly had before any data. Bit members are shifted by the start of the word most
        /// recently added.
        /// </summary>
        private void AddBlock3DeviceData(FxmAssembly inputAssembly, IEnumerable<List<FxmAssemblyMember>> block3DeviceDataList)
        {
            // Captured once, so the words of every device in this assembly share the same base.
            // Example: base 216 plus relative position 200 gives 416.
            var initialAssemblySize = inputAssembly.DataBitSize;
            // Carried across devices and updated only by words. Each bit member therefore uses the
            // word that was added just before it.
            var containingWordPosition = (uint)0;
            foreach (var block3DeviceData in block3DeviceDataList)
            {
                foreach (var deviceDataMember in block3DeviceData)
                {
                    if (deviceDataMember.IsBitVariable)
                    {
                        // Example: a word placed at 416 and a bit with relative position 3 give
                        // 419.
                        deviceDataMember.Position += containingWordPosition;
                    }
                    else
                    {
                        deviceDataMember.Position = initialAssemblySize + deviceDataMember.Position;
                    }
                    inputAssembly.Members.Add(deviceDataMember);
                    if (!deviceDataMember.IsBitVariable)
                    {
                        // Right after a word is added, the current size minus the word's size is
                        // the word's start. Example: a size of 432 after a 16-bit word gives 416.
                        containingWordPosition = inputAssembly.DataBitSize - deviceDataMember.Size;
                    }
                    // Set only when at least one member is added. A device without input variables
                    // leaves the flag unchanged.
                    inputAssembly.HasDeviceData = true;
                }
            }
        }
        #endregion

        #region Output Assembly

        /// <summary>
        /// Output side. There is no status block and no health bytes, and each device's output data
        /// is accepted or rejected as a whole by AddBlock5DeviceData. Always returns at least one
        /// assembly. Throws FxmException when the first remaining device does not fit an assembly
        /// that holds only headers.
        /// </summary>
        private List<FxmAssembly> CreateOutputAssemblies(IEnumerable<SlaveDeviceModel> slaveDeviceModels)
        {
            // Reset before the first CreateOutputAssemblyWithoutBlock5Data call, which copies the
            // value into the new assembly.
            _outputDataCrossingFirstDeviceId = 1;
            var outputAssemblies = new List<FxmAssembly>();
            var remainingDevices = slaveDeviceModels.ToList();
            var assemblyIndex = (uint)1;
            // Same role as on the input side: the output data bits placed in earlier assemblies,
            // subtracted from variable offsets in the next one.
            uint offsetFromPreviousAssembly = 0;

            do
            {
                // Receives the current first-device counter. Example: if assembly 1 placed data
                // for three devices, assembly 2 receives 4.
                var outputAssembly = CreateOutputAssemblyWithoutBlock5Data(assemblyIndex);
                outputAssemblies.Add(outputAssembly);

                // With no devices left, the single header-only assembly is returned.
                if (!remainingDevices.Any())
                {
                    break;
                }

                // Taken after the headers, so the difference below is only the device data of this
                // assembly. It is added to the amount the next assembly subtracts from variable
                // offsets.
                var bitOffsetFromPreviousAssembly = outputAssembly.DataBitSize;
                // Returns the devices taken, in order. This includes devices without output
                // variables, which take no space.
                var assignedDeviceModels = AddBlock5DeviceData(outputAssembly, remainingDevices, offsetFromPreviousAssembly);
                // A device that does not fit into an empty assembly never fits.
                if (!assignedDeviceModels.Any())
                {
                    throw new FxmException($"The output data of device {remainingDevices.First().DeviceInfo.DeviceName} does not fit into one assembly.");
                }
                // Example: data growing the assembly from 256 to 9000 bits adds 8744 to the offset
                // subtracted in the next assembly.
                offsetFromPreviousAssembly += outputAssembly.DataBitSize - bitOffsetFromPreviousAssembly;
                                foreach (var assignedDeviceModel in assignedDeviceModels)
                {
                    // The returned list is separate from remainingDevices, so removing here does
                    // not disturb an enumeration of the list being changed.
                    outputAssembly.DeviceIds.Add(assignedDeviceModel.DeviceInfo.Id);
                    remainingDevices.Remove(assignedDeviceModel);
                }

                // The index only names the assembly through its prefix. Instance ids are assigned
                // later from list order.
                ++assemblyIndex;
            }
            while (remainingDevices.Any());

            return outputAssemblies;
        }

        /// <summary>
        /// Adds the tag, Block 4 and the Block 5 header. EnsureAssembliesPaired also uses it to
        /// create header-only partners for input assemblies that have no output.
        /// </summary>
        private FxmAssembly CreateOutputAssemblyWithoutBlock5Data(uint assemblyIndex)
        {
            // DataCrossingFirstDeviceId is fixed when the assembly is created. Later changes to
            // the counter do not update it.
            var outputAssembly = new FxmAssembly() { InstanceId = 0, IsInputAssembly = false, DataCrossingFirstDeviceId = _outputDataCrossingFirstDeviceId };
            // The prefix puts the assembly index into each header identifier, for example
            // OUTPUT_ASSEM_3_BLOCK_4_LENGTH.
            var assemblyPrefix = $"OUTPUT_ASSEM_{assemblyIndex}_";
            AddOutputAssemblyTag(outputAssembly, assemblyPrefix);
            AddBlock4(outputAssembly, assemblyPrefix);
            AddBlock5Header(outputAssembly, assemblyPrefix);
            return outputAssembly;
        }

        private void AddOutputAssemblyTag(FxmAssembly outputAssembly, string assemblyPrefix)
        {
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                32,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "ASS_OUT_TAG",
                    name: assemblyPrefix + "ASS_OUT_TAG",
                    FxmCipDatatype.Uint,
                    sizeInBit: 32,
                    comment: ""
                )
            ));
        }

        /// <summary>
        /// Block 4 mixes widths: five 16-bit members, four 8-bit members, a 16-bit member and a
        /// 48-bit Word member, in this order. Changing any of them moves the Block 5 header and all
        /// device data.
        /// </summary>
        private void AddBlock4(FxmAssembly outputAssembly, string assemblyPrefix)
        {
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_LENGTH",
                    name: assemblyPrefix + "BLOCK_4_LENGTH",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
                (
                    outputAssembly.DataBitSize,
                    16,
                    new FxmAssemblyMemberDefinition
                    (
                        identifier: assemblyPrefix + "BLOCK_4_IDENT",
                        name: assemblyPrefix + "BLOCK_4_IDENT",
                        FxmCipDatatype.Uint,
                        sizeInBit: 16,
                        comment: ""
                    )
                ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_STATUS",
                    name: assemblyPrefix + "BLOCK_4_STATUS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_SIGNATURE",
                    name: assemblyPrefix + "BLOCK_4_SIGNATURE",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));

            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_CPU_FW_VERSION",
                    name: assemblyPrefix + "BLOCK_4_CPU_FW_VERSION",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                8,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_PLC_STATE",
                    name: assemblyPrefix + "BLOCK_4_PLC_STATE",
                    FxmCipDatatype.Uint,
                    sizeInBit: 8,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                8,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_PLC_START",
                    name: assemblyPrefix + "BLOCK_4_PLC_START",
                    FxmCipDatatype.Uint,
                    sizeInBit: 8,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                8,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_PLC_TYPE",
                    name: assemblyPrefix + "BLOCK_4_PLC_TYPE",
                    FxmCipDatatype.Uint,
                    sizeInBit: 8,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                8,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_AB_ADDRESS",
                    name: assemblyPrefix + "BLOCK_4_AB_ADDRESS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 8,
                    comment: ""
                )
            ));

            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_DATA_FRESHNESS",
                    name: assemblyPrefix + "BLOCK_4_DATA_FRESHNESS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                48,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_4_RESERVED",
                    name: assemblyPrefix + "BLOCK_4_RESERVED",
                    FxmCipDatatype.Word,
                    sizeInBit: 48,
                    comment: ""
                )
            ));
        }

        /// <summary>
        /// Three 16-bit members. Device output data is placed directly after them.
        /// </summary>
        private void AddBlock5Header(FxmAssembly outputAssembly, string assemblyPrefix)
        {
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_5_LENGTH",
                    name: assemblyPrefix + "BLOCK_5_LENGTH",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_5_IDENT",
                    name: assemblyPrefix + "BLOCK_5_IDENT",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_5_STATUS",
                    name: assemblyPrefix + "BLOCK_5_STATUS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));
        }

        /// <summary>
        /// Adds three control members of 8, 8 and 16 bits at the current size, then sets
        /// HasCommandFxm.
        /// </summary>
        private void AddBlock5CommandFxm(FxmAssembly outputAssembly, string assemblyPrefix)
        {
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                8,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_5_IMPLICIT_FXM_CONTROL_BITS_REGULAR",
                    name: assemblyPrefix + "BLOCK_5_IMPLICIT_FXM_CONTROL_BITS_REGULAR",
                    FxmCipDatatype.Uint,
                    sizeInBit: 8,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                8,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_5_IMPLICIT_FXM_CONTROL_BITS_REDUNDANT",
                    name: assemblyPrefix + "BLOCK_5_IMPLICIT_FXM_CONTROL_BITS_REDUNDANT",
                    FxmCipDatatype.Uint,
                    sizeInBit: 8,
                    comment: ""
                )
            ));
            outputAssembly.Members.Add(new FxmAssemblyMember
            (
                outputAssembly.DataBitSize,
                16,
                new FxmAssemblyMemberDefinition
                (
                    identifier: assemblyPrefix + "BLOCK_5_IMPLICIT_FXM_CONTROL_BITS",
                    name: assemblyPrefix + "BLOCK_5_IMPLICIT_FXM_CONTROL_BITS",
                    FxmCipDatatype.Uint,
                    sizeInBit: 16,
                    comment: ""
                )
            ));

            outputAssembly.HasCommandFxm = true;
        }

        /// <summary>
        /// Takes devices in order until one's variables do not fit or the size has reached the
        /// limit. Words and bit variables both get initialAssemblySize + BitOffset −
        /// bitOffsetAlreadyProcessed. Example: base 256 with 8000 processed puts a word at 8016 at
        /// 272 and a bit at 8019 at 275.
        /// </summary>
        private IEnumerable<SlaveDeviceModel> AddBlock5DeviceData( FxmAssembly outputAssembly, IEnumerable<SlaveDeviceModel> devices, uint bitOffsetAlreadyProcessed)
        {
            var assignedDeviceModels = new List<SlaveDeviceModel>();
            // Captured before any device, so every device in this assembly shares the same base.
            var initialAssemblySize = outputAssembly.DataBitSize;
            foreach (var device in devices)
            {
                // Checks only the size reached so far. The device's own span is checked below.
                if (outputAssembly.DataBitSize >= MaxAssemblySize)
                {
                    break;
                }

                var deviceVariables = GetDeviceVariables(device, VariablePageType.OutputVariable);
                if (!deviceVariables.Any())
                {
                    // A device with no output variables takes no space. It is assigned as long as
                    // the size check above passes, and it does not raise the first-device counter.
                    assignedDeviceModels.Add(device);
                    continue;
                }

                SortVariablesByBitPosition(deviceVariables);
                // The device is rejected as a whole; its variables are never split over two
                // assemblies.
                if (!CanDeviceAllVariablesStayInSameAssembly(outputAssembly, deviceVariables, bitOffsetAlreadyProcessed))
                {
                    break;
                }

                foreach (var variable in deviceVariables)
                {
                    outputAssembly.Members.Add(CreateDeviceDataAssemblyMember(
                       variable,
                       device.DeviceInfo,
                       initialAssemblySize + variable.BitOffset - bitOffsetAlreadyProcessed,
                       variable.BitSize,
                       variable.Comment,
                       VariablePageType.OutputVariable
                    ));

                    // Bit variables are taken from the OutputBitVariable page and kept only when
                    // they lie within this word's offset range.
                    var containedBitVariables = FindContainedBitVariables(variable, device, VariablePageType.OutputBitVariable);
                    SortBitVariablesByBitPosition(containedBitVariables);
                    foreach (var containedBitVariable in containedBitVariables)
                    {
                        // Unlike the input side, each bit gets an assembly position on the same
                        // base as its word, not a position relative to the word.
                        var bitOffset = initialAssemblySize + containedBitVariable.BitOffset - bitOffsetAlreadyProcessed;
                        outputAssembly.Members.Add(CreateDeviceDataAssemblyMember(
                            containedBitVariable,
                            device.DeviceInfo,
                            bitOffset,
                            containedBitVariable.BitSize,
                            containedBitVariable.Comment,
                            VariablePageType.OutputVariable
                        ));
                    }
                }
                outputAssembly.HasDeviceData = true;
                assignedDeviceModels.Add(device);
                ++_outputDataCrossingFirstDeviceId;
            }

            return assignedDeviceModels;
        }

        /// <summary>
        /// Span from the lowest offset to the end of the variable with the highest offset. Example:
        /// words at 100 (16 bits) and 180 (32 bits) give 180 − 100 + 32 = 112, which fits if
        /// DataBitSize + 112 ≤ 11200. Single throws InvalidOperationException if two variables
        /// share the smallest or largest offset, or if the list is empty.
        /// </summary>
        private bool CanDeviceAllVariablesStayInSameAssembly(FxmAssembly assembly, IList<VariableInfo> variables, uint bitOffsetAlreadyProcessed)
        {
            var firstVariable = variables.Single(variable => variable.BitOffset == variables.Min(item => item.BitOffset));
            var lastVariable = variables.Single(variable => variable.BitOffset == variables.Max(item => item.BitOffset));
            // Gaps between variables count toward the span, so sparse offsets use assembly space
            // too.
            var bitSizeOfVariables = lastVariable.BitOffset - firstVariable.BitOffset + lastVariable.BitSize;
            var maxAssemblySize = assembly.IsInputAssembly ? MaxAssemblySize : MaxAssemblySize;
            return assembly.DataBitSize + bitSizeOfVariables <= maxAssemblySize;
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// The identifier is "DeviceName.In.VarName" or "DeviceName.Out.VarName", while the name is
        /// the variable name alone. The member carries the position, size, definition, whether the
        /// variable is a BitVariableInfo, and the device id.
        /// </summary>
        private FxmAssemblyMember CreateDeviceDataAssemblyMember(VariableInfo variable, DeviceInfo deviceInfo, uint bitOffset, uint bitSize, string comment, VariablePageType variableType)
        {
            var identifier = string.Empty;
            if (variableType == VariablePageType.InputVariable)
            {
                identifier = deviceInfo.DeviceName + ".In." + variable.Name;
            }
            else
            {
                identifier = deviceInfo.DeviceName + ".Out." + variable.Name;
            }
            var deviceDataDefinition = new FxmAssemblyMemberDefinition(
                identifier: identifier,
                name: variable.Name,
                variable.FdtCipDataType,
                sizeInBit: bitSize,
                comment: comment
                ) { Comment = comment };
            // The BitVariableInfo check is what makes AddBlock3DeviceData treat a member as a bit
            // member positioned relative to its word.
            return new FxmAssemblyMember(bitOffset, bitSize, deviceDataDefinition, variable is BitVariableInfo, deviceInfo.Id);
        }

        /// <summary>
        /// Reads one variable page of a device. A missing page gives an empty list, and parameters
        /// that are not ConfigVariableOfflineParameter are skipped. Bit pages produce
        /// BitVariableInfo objects, including Position; other pages produce plain VariableInfo.
        /// FindContainedBitVariables relies on this split through OfType.
        /// </summary>
        private List<VariableInfo> GetDeviceVariables(SlaveDeviceModel device, VariablePageType variablePageType)
        {
            List<VariableInfo> deviceVariables = new List<VariableInfo>();
            VariablesModel variablesModel;
            // A device without this page type is treated as having no variables rather than
            // causing an error.
            if (!device.VariableEditorController.VariablesModel.VariablesModels.TryGetValue(variablePageType, out variablesModel))
            {
                return deviceVariables;
            }

            var parameters = variablesModel.VariableGroupWorkingCopy.ParameterAccess.AllParameters;
            foreach (var parameter in parameters)
            {
                var variableToAdd = parameter as ConfigVariableOfflineParameter;
                if (variableToAdd == null)
                {
                    continue;
                }

                if (variablePageType == VariablePageType.InputBitVariable ||
                    variablePageType == VariablePageType.OutputBitVariable)
                {
                    var bitVariable = new BitVariableInfo
                    {
                        Id = variableToAdd.Id,
                        Type = variableToAdd.VarType,
                        Offset = variableToAdd.VarOffset,
                        Name = variableToAdd.VarName,
                        Comment = variableToAdd.VarComment,
                        ArrayCount = variableToAdd.VarArrayCount,
                        Descriptor = variableToAdd.VarDescriptor,
                        Unit = variableToAdd.VarUnit,
                        BitOffset = variableToAdd.VarBitOffset,
                        BitSize = variableToAdd.VarBitSize,
                        FdtCipDataType = variableToAdd.VarFdtCipDataType,
                        Position = variableToAdd.VarPosition,
                    };
                    deviceVariables.Add(bitVariable);
                }
                else
                {
                    var variable = new VariableInfo
                    {
                        Id = variableToAdd.Id,
                        Type = variableToAdd.VarType,
                        Offset = variableToAdd.VarOffset,
                        Name = variableToAdd.VarName,
                        Comment = variableToAdd.VarComment,
                        ArrayCount = variableToAdd.VarArrayCount,
                        Descriptor = variableToAdd.VarDescriptor,
                        Unit = variableToAdd.VarUnit,
                        BitOffset = variableToAdd.VarBitOffset,
                        BitSize = variableToAdd.VarBitSize,
                        FdtCipDataType = variableToAdd.VarFdtCipDataType,
                    };
                    deviceVariables.Add(variable);
                }
            }
            return deviceVariables;
        }

        /// <summary>
        /// List.Sort is not stable, so variables with equal BitOffset may end up in any order.
        /// </summary>
        private void SortVariablesByBitPosition(List<VariableInfo> variables)
        {
            variables.Sort((item1, item2) => item1.BitOffset.CompareTo(item2.BitOffset));
        }

        private void SortBitVariablesByBitPosition(List<BitVariableInfo> variables)
        {
            variables.Sort((item1, item2) => item1.BitOffset.CompareTo(item2.BitOffset));
        }

        /// <summary>
        /// Only the two bit page types produce results; any other page type yields an empty list.
        /// The range is half-open: a 16-bit word at 16 contains bits 16 to 31, and a bit at 32
        /// belongs to the next word.
        /// </summary>
        private List<BitVariableInfo> FindContainedBitVariables(VariableInfo variable, SlaveDeviceModel device, VariablePageType variablePageType)
        {
            var bitVariableList = new List<BitVariableInfo>();
            switch (variablePageType)
            {
                case VariablePageType.InputBitVariable:
                case VariablePageType.OutputBitVariable:
                    {
                        // The whole bit page is read again for every word that is searched.
                        var deviceVariableList = GetDeviceVariables(device, variablePageType);
                        var deviceBitVariableList = deviceVariableList.OfType<BitVariableInfo>();
                        bitVariableList.AddRange(
                           deviceBitVariableList.Where(bitVariable =>
                            bitVariable.BitOffset >= variable.BitOffset &&
                            bitVariable.BitOffset < variable.BitOffset + variable.BitSize));
                        return bitVariableList;
                    }
                default:
                    {
                        return bitVariableList;
                    }
            }
        }

        #endregion

        /// <summary>
        /// Pairs assemblies by index: input i gets 101 + 10·i and output i gets 102 + 10·i. Example
        /// with two inputs and three outputs: inputs 101 and 111, outputs 102 and 112, and the
        /// third output gets 122.
        /// </summary>
        private void SetAssemblyInstanceId(List<FxmAssembly> inputAssemblies, List<FxmAssembly> outputAssemblies)
        {
            ushort currentInputAssemblyInstanceId = 101;
            ushort currentOutputAssemblyInstanceId = 102;
            for (var i = 0; i < inputAssemblies.Count; i++)
            {
                inputAssemblies[i].InstanceId = currentInputAssemblyInstanceId;
                if (i < outputAssemblies.Count)
                {
                    outputAssemblies[i].InstanceId = currentOutputAssemblyInstanceId;
                }
                currentInputAssemblyInstanceId += 10;
                currentOutputAssemblyInstanceId += 10;
            }

            // Only outputs beyond the input count still carry 0. The filter runs lazily during the
            // foreach, checking each element once. The input counter keeps rising as well, so the
            // two counters stay one apart.
            var unnumberedOutputAssemblies = outputAssemblies.Where(outputAssembly => outputAssembly.InstanceId == 0);
            foreach (var unnumberedOutputAssembly in unnumberedOutputAssemblies)
            {
                unnumberedOutputAssembly.InstanceId = currentOutputAssemblyInstanceId;
                currentInputAssemblyInstanceId += 10;
                currentOutputAssemblyInstanceId += 10;
            }
        }

        /// <summary>
        /// Makes every input assembly have an output whose id is one higher, and every output have
        /// an input whose id is one lower. Missing partners are created with headers only and no
        /// device data. Example: an output 122 with no input 121 gets a new INPUT_ASSEM_3 numbered
        /// 121.
        /// </summary>
        private void EnsureAssembliesPaired(List<FxmAssembly> inputAssemblies, List<FxmAssembly> outputAssemblies)
        {
            // Index for the prefix of new partners, continuing after the existing count. Example:
            // two input assemblies make the next one INPUT_ASSEM_3.
            uint inputAssemblyCount = (uint)inputAssemblies.Count + 1;
            uint outputAssemblyCount = (uint)outputAssemblies.Count + 1;

            foreach (var inputAssembly in inputAssemblies)
            {
                // Happens when there are more input assemblies than output assemblies. The extra
                // inputs have ids with no output one above them.
                var pairedOutputAssembly = FindPairedOutputAssembly(inputAssembly, outputAssemblies);
                if (pairedOutputAssembly == null)
                {
                    // The new partner copies whatever first-device counter value
                    // CreateOutputAssemblies left behind.
                    pairedOutputAssembly = CreateOutputAssemblyWithoutBlock5Data(outputAssemblyCount);
                    pairedOutputAssembly.InstanceId = (ushort)(inputAssembly.InstanceId + 1);
                    outputAssemblies.Add(pairedOutputAssembly);
                    ++outputAssemblyCount;
                }
            }

            // The list now also holds partners created just above. They already pair with an
            // input, so the loop skips them.
            foreach (var outputAssembly in outputAssemblies)
            {
                var pairedInputAssembly = FindPairedInputAssembly(outputAssembly, inputAssemblies);
                if (pairedInputAssembly == null)
                {
                    // The partner has no status block, no health bytes and a default
                    // DataCrossingFirstDeviceId.
                    pairedInputAssembly = CreateInputAssemblyWithoutBlock3Data(inputAssemblyCount);
                    pairedInputAssembly.InstanceId = (ushort)(outputAssembly.InstanceId - 1);
                    inputAssemblies.Add(pairedInputAssembly);
                    ++inputAssemblyCount;
                }
            }
        }

        private FxmAssembly FindPairedOutputAssembly(FxmAssembly inputAssembly, IEnumerable<FxmAssembly> outputAssemblies)
        {
            // Subtracting ushort values promotes them to int, so the difference cannot wrap. Only
            // an output exactly one above the input matches, and the first match wins.
            return outputAssemblies.FirstOrDefault(outputAssembly => outputAssembly.InstanceId - inputAssembly.InstanceId == 1);
        }

        private FxmAssembly FindPairedInputAssembly(FxmAssembly outputAssembly, IEnumerable<FxmAssembly> inputAssemblies)
        {
            // Same pairing rule seen from the output side, so both searches agree on which
            // assemblies form a pair.
            return inputAssemblies.FirstOrDefault(inputAssembly => outputAssembly.InstanceId - inputAssembly.InstanceId == 1);
        }
    }
}
