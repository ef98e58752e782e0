using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The product's numeric up/down box (same layout members as the text box).
    /// </summary>
    public class SeNumericUpDownControlInfo : FdtTextControlInfo
    {
    }
}
