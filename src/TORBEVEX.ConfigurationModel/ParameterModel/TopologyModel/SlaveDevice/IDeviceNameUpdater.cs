namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice
{
    /// <summary>
    /// Told when the name of a device changes (device name or variable name suffix).
    /// </summary>
    public interface IDeviceNameUpdater
    {
        void UpdateDeviceName(DeviceInfo deviceInfo);
    }
}
