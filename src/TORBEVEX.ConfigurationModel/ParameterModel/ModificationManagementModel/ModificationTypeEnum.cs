using System;

namespace TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel
{
    /// <summary>
    /// The kinds of change a modification notice tells the CET. Each of the nine first names is one element of the
    /// notice; the other names are the callers' words for the same kind: a variable name (DtmParameterVariableName,
    /// IoVariableRename), a configuration parameter (tag, tasks, PRM-side settings), an internal parameter
    /// (connection signature, coprocessor, PRM), an Ethernet parameter (IP settings, device name) or an Ethernet service.
    /// </summary>
    [Flags]
    public enum ModificationTypeEnum
    {
        None = 0,
        NotSet = None,
        NoModification = None,

        IoVariableTagRename = 0x1,
        IoVariableRename = IoVariableTagRename,
        DtmParameterVariableName = IoVariableTagRename,

        IoVariableLayoutChange = 0x2,

        ProcessImageSizeChange = 0x4,

        ProcessImageLayoutChange = 0x8,

        ConfigurationParameterChange = 0x10,
        ConfigurationParameters = ConfigurationParameterChange,
        ConfigurationModification = ConfigurationParameterChange,
        DtmParameter = ConfigurationParameterChange,
        DtmParameterGlobal = ConfigurationParameterChange,
        TASK_MODIFICATION = ConfigurationParameterChange,
        CET_TASK_MODIFICATION = ConfigurationParameterChange,

        InternalParameterChange = 0x20,
        INTERNAL_COPROC = InternalParameterChange,
        Connection_Signature = InternalParameterChange,
        PrmChange = InternalParameterChange,

        EthernetParametersChange = 0x40,
        COREPARAMS_MODIFICATION = EthernetParametersChange,
        DtmParameterDhcpNetworkSettings = EthernetParametersChange,
        DEVICE_NAME_MODIFICATION = EthernetParametersChange,

        EthernetServicesChange = 0x80,
        CET_EIP_MODIFICATION = EthernetServicesChange,

        LocalSlaveChange = 0x100
    }
}
