namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// State of the DTM instance data set, as the status area shows it.
    /// </summary>
    public enum InstanceDataSetState
    {
        None,
        Modified
    }
}
