using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The view-data XML's root: the run-time data of a page's controls.
    /// </summary>
    [XmlRoot("ViewData")]
    public class ViewDataInfo
    {
        [XmlElement("ControlData")]
        public List<ControlDataInfo> ControlData { get; set; } = new List<ControlDataInfo>();
    }
}
