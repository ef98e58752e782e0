namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// The CIP identity of this module, as the settings file gives it.
    /// </summary>
    public class DeviceIdentInfo
    {
        public ushort VendorId { get; set; }

        public ushort DeviceType { get; set; }

        public ushort ProductCode { get; set; }

        public string ProductName { get; set; }

        public byte MajorRevision { get; set; }

        public byte MinorRevision { get; set; }

        public uint SerialNumber { get; set; }
    }
}
