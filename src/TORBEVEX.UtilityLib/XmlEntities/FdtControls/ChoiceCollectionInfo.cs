using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// The choices of a combo box or option control.
    /// </summary>
    public class ChoiceCollectionInfo
    {
        [XmlElement("Choice")]
        public List<ChoiceInfo> Choices { get; set; } = new List<ChoiceInfo>();
    }
}
