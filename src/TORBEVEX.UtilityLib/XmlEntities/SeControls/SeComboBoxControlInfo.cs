using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The product's drop-down list.
    /// </summary>
    public class SeComboBoxControlInfo : FdtComboBoxControlInfo
    {
    }
}
