using System.Xml.Serialization;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The product's editable drop-down list; MaxLength limits the typed text.
    /// </summary>
    public class SeEditableComboBoxControlInfo : FdtComboBoxControlInfo
    {
        [XmlAttribute("maxLength")]
        public int MaxLength { get; set; }
    }
}
