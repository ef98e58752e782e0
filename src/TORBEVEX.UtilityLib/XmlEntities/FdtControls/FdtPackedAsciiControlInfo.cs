namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// A text box for packed ASCII text.
    /// </summary>
    public class FdtPackedAsciiControlInfo : FdtTextControlInfo
    {
    }
}
