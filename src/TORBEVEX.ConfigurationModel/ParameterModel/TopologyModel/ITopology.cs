using System.Collections.Generic;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;

namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel
{
    /// <summary>
    /// The slave devices on the module's head bus.
    /// </summary>
    public interface ITopology
    {
        /// <summary>The slaves ordered by address; the same live list for the model's lifetime.</summary>
        IEnumerable<SlaveDeviceModel> SlaveDevices { get; }

        void RemoveSlaves(IEnumerable<string> deviceIds);

        /// <summary>True when the imported devices differ from the slaves in number, identity, device data or variables.</summary>
        bool IsDifferentFromCurrentTopology(IList<DeviceIoInfo> deviceIoInfos);

        /// <summary>
        /// Adds or updates a slave for each imported device (device data, variables, default names) and commits it;
        /// with <paramref name="removeOtherSlaves"/> the slaves not imported are removed.
        /// </summary>
        void UpdateTopology(IList<DeviceIoInfo> deviceIoInfos, bool removeOtherSlaves);
    }
}
