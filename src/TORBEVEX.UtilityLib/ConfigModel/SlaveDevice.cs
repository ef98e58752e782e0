namespace TORBEVEX.UtilityLib.ConfigModel
{
    /// <summary>
    /// One row of the device list page.
    /// </summary>
    public class SlaveDevice
    {
        public uint Address { get; set; }

        public string DeviceName { get; set; }

        public string DeviceType { get; set; }

        public string Vendor { get; set; }

        public string Version { get; set; }
    }
}
