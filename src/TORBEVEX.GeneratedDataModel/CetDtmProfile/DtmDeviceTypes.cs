/*
 * Holds the supported profiles, each one serialized as a repeated ProfileSupported XML element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.GeneratedDataModel.CetDtmProfile
{
    /// <summary>
    /// The supported profiles of CetControlProfileDescription.
    /// </summary>
    public class DtmDeviceTypes
    {
        /// <summary>
        /// Starts as an empty list, so a new object can be added to or enumerated without a null
        /// check.
        /// </summary>
        [XmlElement("ProfileSupported")]
        public List<Profile> ProfileSupported { get; set; } = new List<Profile>();
    }
}
