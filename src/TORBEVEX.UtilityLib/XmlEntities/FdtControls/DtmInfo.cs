/*
 * Holds the status attributes the window shows. XmlSerializer writes isCommunicating and
 * isPrivateDialogEnabled only when their Specified flags are set, so both flags default to off and
 * the attributes are then left out.
 */
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The DTM status XML the window shows: state names, user level, DTM name and device description.
    /// </summary>
    [XmlRoot("DtmInfo")]
    public class DtmInfo
    {
        [XmlAttribute("isCommunicating")]
        public bool IsCommunicating { get; set; }

        [XmlIgnore]
        public bool IsCommunicatingSpecified { get; set; }

        [XmlAttribute("state")]
        public string State { get; set; }

        [XmlAttribute("dataSetState")]
        public string DataSetState { get; set; }

        [XmlAttribute("userLevel")]
        public string UserLevel { get; set; }

        /// <summary>
        /// GatewayDtmInfo reads this same attribute name under the same root, so renaming it here
        /// breaks that read.
        /// </summary>
        [XmlAttribute("isPrivateDialogEnabled")]
        public bool IsPrivateDialogEnabled { get; set; }

        [XmlIgnore]
        public bool IsPrivateDialogEnabledSpecified { get; set; }

        [XmlAttribute("dtmName")]
        public string DtmName { get; set; }

        [XmlAttribute("deviceDescription")]
        public string DeviceDescription { get; set; }
    }
}
