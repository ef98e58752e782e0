using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib.XmlEntities.SeControls
{
    /// <summary>
    /// The product's text box.
    /// </summary>
    public class SeTextControlInfo : FdtTextControlInfo
    {
    }
}
