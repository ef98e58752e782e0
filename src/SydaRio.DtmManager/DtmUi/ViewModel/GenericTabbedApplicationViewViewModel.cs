namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A tabbed view described by the layout XML.
    /// </summary>
    public class GenericTabbedApplicationViewViewModel : TabbedApplicationViewViewModel
    {
    }
}
