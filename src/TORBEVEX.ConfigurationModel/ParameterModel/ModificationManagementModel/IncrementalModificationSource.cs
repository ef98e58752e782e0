using System;

namespace TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel
{
    /// <summary>
    /// Which CET data a change refreshes, and under which its incremental XML is kept: the control parameters
    /// (also Cip, and ModTypeDtmApplicationGenerator: the DTM's application data the settings pages change) or
    /// the process image (also CetExecModel, CipProcessData, and VariableName: a slave's variable name). A
    /// change of the PRM generation and the CAN import (FxmBxl) refresh no stored XML: the PRM is built on
    /// request, and the import's process image reaches the CET through the IO export that follows it.
    /// </summary>
    [Flags]
    public enum IncrementalModificationSource
    {
        ModTypeNone = 0,

        CetControlParameters = 0x1,
        Cip = CetControlParameters,
        ModTypeDtmApplicationGenerator = CetControlParameters,

        CetProcessImage = 0x2,
        CetExecModel = CetProcessImage,
        CipProcessData = CetProcessImage,
        VariableName = CetProcessImage,

        ModTypeDtmPrmGeneration = 0x4,

        FxmBxl = 0x8
    }
}
