/*
 * Turns the INI settings file into the DTM information XML string. The product name, vendor,
 * version and date fill one VersionInformation element, which sits inside DtmDeviceType under the
 * FDT root. DtmInfoXml stays null until Initialize runs, and each call rebuilds it.
 */
using System.Xml.Linq;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Builds the DTM information XML (DTMInformationSchema with FDT data types) from the settings file:
    /// vendor, version and date from [ProcessChannelVersionInformation], name and descriptor from the product name.
    /// </summary>
    public class DtmInfoBuilder
    {
        private static readonly XNamespace NsInfo = "x-schema:DTMInformationSchema.xml";
        private static readonly XNamespace NsFdt = "x-schema:FDTDataTypesSchema.xml";

        public string DtmInfoXml { get; private set; }

        public void Initialize(string configFilePath)
        {
            var settings = new DtmSettingsReader(configFilePath);
            // A missing key comes back as an empty string, so its attribute is written empty
            // rather than left out.
            string productName = settings.GetProperty("DeviceIdentity", "ProductName");
            var versionInformation = new XElement(NsFdt + "VersionInformation",
                new XAttribute("name", productName),
                new XAttribute("vendor", settings.GetProperty("ProcessChannelVersionInformation", "Vendor")),
                new XAttribute("version", settings.GetProperty("ProcessChannelVersionInformation", "Version")),
                new XAttribute("date", settings.GetProperty("ProcessChannelVersionInformation", "Date")),
                new XAttribute("descriptor", productName));
            // Declaring both prefixes on the root makes ToString write the DtmInfoProvider: and
            // fdt: prefixes instead of generated ones.
            var root = new XElement(NsInfo + "FDT",
                new XAttribute(XNamespace.Xmlns + "DtmInfoProvider", NsInfo),
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdt),
                new XElement(NsFdt + "DtmDeviceType", versionInformation));
            // ToString gives indented XML with no XML declaration.
            DtmInfoXml = root.ToString();
        }
    }
}
