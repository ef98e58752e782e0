/*
 * Serializable root of the supported-profiles XML: a version attribute and a device types element.
 */
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmProfile
{
    /// <summary>
    /// The profiles this DTM supports (CetControlProfileDescription.xsd).
    /// </summary>
    [XmlRoot("CetControlProfileDescription")]
    public class CetControlProfileDescription
    {
        [XmlAttribute]
        public string version { get; set; }

        /// <summary>
        /// Starts non-null, so a new instance serializes with this element.
        /// </summary>
        [XmlElement("DtmDeviceTypes")]
        public DtmDeviceTypes DtmDeviceTypes { get; set; } = new DtmDeviceTypes();
    }
}
