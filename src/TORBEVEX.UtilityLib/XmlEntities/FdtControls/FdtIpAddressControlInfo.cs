namespace TORBEVEX.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// An IPv4 address editor.
    /// </summary>
    public class FdtIpAddressControlInfo : FdtParameterControlInfo
    {
    }
}
