using System.Collections.Generic;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice
{
    /// <summary>
    /// An imported slave device: its device data and its variable pages.
    /// </summary>
    public class DeviceIoInfo
    {
        public DeviceInfo DeviceInfo { get; set; }

        public List<VariablePageInfo> VariablePageInfos { get; set; }
    }
}
