// Stand-in for the FDT Group's EtherNet/IP datatypes (Fdt.Datatypes.Cip.EthernetIP.dll), which can't be had here:
// the node address and the device identity a scan gives.
namespace Fdt.Dtm.Cip.EtherNetIP
{
    public class EtherNetIPNodeAddress
    {
        public EtherNetIPNodeAddress(string ipAddress)
        {
            IpAddress = ipAddress;
        }

        public string IpAddress { get; }

        public override string ToString()
        {
            return IpAddress;
        }
    }

    public class EtherNetIPDeviceScanInfo
    {
        public EtherNetIPDeviceScanInfo(EtherNetIPNodeAddress nodeAddress, ushort vendorId, ushort deviceType, ushort productCode,
            string productName, byte majorRevision, byte minorRevision)
        {
            NodeAddress = nodeAddress;
            VendorId = vendorId;
            DeviceType = deviceType;
            ProductCode = productCode;
            ProductName = productName;
            MajorRevision = majorRevision;
            MinorRevision = minorRevision;
            Revision = majorRevision + "." + minorRevision.ToString("D3");
        }

        public EtherNetIPNodeAddress NodeAddress { get; }

        public ushort VendorId { get; }

        public ushort DeviceType { get; }

        public ushort ProductCode { get; }

        public string ProductName { get; }

        public byte MajorRevision { get; }

        public byte MinorRevision { get; }

        /// <summary>
        /// The revision text "major.minor" (minor with three digits), from the constructor's revision unless set.
        /// </summary>
        public string Revision { get; set; }

        public uint SerialNumber { get; set; }
    }
}
