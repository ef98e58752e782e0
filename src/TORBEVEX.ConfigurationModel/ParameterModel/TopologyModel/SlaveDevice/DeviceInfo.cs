using System.Xml.Linq;

namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice
{
    /// <summary>
    /// The device data of a slave. A change of its name (device name or variable name suffix) is told to the
    /// name updater given at construction, if any.
    /// </summary>
    public class DeviceInfo
    {
        private readonly IDeviceNameUpdater _nameUpdater;
        private string _deviceName;
        private string _variableNameSuffixNumber;

        public DeviceInfo(IDeviceNameUpdater nameUpdater)
        {
            _nameUpdater = nameUpdater;
        }

        /// <summary>The device data as the data set holds it, without a name updater.</summary>
        internal DeviceInfo(XElement element)
        {
            Id = (string)element.Attribute("id");
            Address = (uint)element.Attribute("address");
            _deviceName = (string)element.Attribute("deviceName");
            _variableNameSuffixNumber = (string)element.Attribute("variableNameSuffixNumber");
            PartNumber = (string)element.Attribute("partNumber");
            DeviceType = (string)element.Attribute("deviceType");
            Vendor = (string)element.Attribute("vendor");
            Version = (string)element.Attribute("version");
            InputSize = (uint)element.Attribute("inputSize");
            OutputSize = (uint)element.Attribute("outputSize");
        }

        public string Id { get; set; }

        /// <summary>The device's address (drop number) on the head bus.</summary>
        public uint Address { get; set; }

        public string DeviceName
        {
            get => _deviceName;
            set
            {
                _deviceName = value;
                _nameUpdater?.UpdateDeviceName(this);
            }
        }

        /// <summary>Appended to the device name to give a valid default variable name; empty when none is needed.</summary>
        public string VariableNameSuffixNumber
        {
            get => _variableNameSuffixNumber;
            set
            {
                _variableNameSuffixNumber = value;
                _nameUpdater?.UpdateDeviceName(this);
            }
        }

        public string PartNumber { get; set; }

        public string DeviceType { get; set; }

        public string Vendor { get; set; }

        public string Version { get; set; }

        /// <summary>Size of the device's input data, in bytes.</summary>
        public uint InputSize { get; set; }

        /// <summary>Size of the device's output data, in bytes.</summary>
        public uint OutputSize { get; set; }

        /// <summary>Takes all data of <paramref name="deviceInfo"/>, then tells the name updater once.</summary>
        public void Load(DeviceInfo deviceInfo)
        {
            Id = deviceInfo.Id;
            Address = deviceInfo.Address;
            _deviceName = deviceInfo.DeviceName;
            _variableNameSuffixNumber = deviceInfo.VariableNameSuffixNumber;
            PartNumber = deviceInfo.PartNumber;
            DeviceType = deviceInfo.DeviceType;
            Vendor = deviceInfo.Vendor;
            Version = deviceInfo.Version;
            InputSize = deviceInfo.InputSize;
            OutputSize = deviceInfo.OutputSize;
            _nameUpdater?.UpdateDeviceName(this);
        }

        internal XElement ToXml()
        {
            return new XElement(
                "DeviceInfo",
                new XAttribute("id", Id ?? string.Empty),
                new XAttribute("address", Address),
                _deviceName == null ? null : new XAttribute("deviceName", _deviceName),
                _variableNameSuffixNumber == null ? null : new XAttribute("variableNameSuffixNumber", _variableNameSuffixNumber),
                PartNumber == null ? null : new XAttribute("partNumber", PartNumber),
                DeviceType == null ? null : new XAttribute("deviceType", DeviceType),
                Vendor == null ? null : new XAttribute("vendor", Vendor),
                Version == null ? null : new XAttribute("version", Version),
                new XAttribute("inputSize", InputSize),
                new XAttribute("outputSize", OutputSize));
        }
    }
}
