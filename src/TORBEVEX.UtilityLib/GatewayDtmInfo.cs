using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// The part of the frame's DTM information XML (root DtmInfo, see XmlEntities.FdtControls.DtmInfo) the I/O name check reads.
    /// </summary>
    [XmlRoot("DtmInfo")]
    public class GatewayDtmInfo
    {
        [XmlAttribute("isPrivateDialogEnabled")]
        public bool IsPrivateDialogEnabled { get; set; }
    }
}
