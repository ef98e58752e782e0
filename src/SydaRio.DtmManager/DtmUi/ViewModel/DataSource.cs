namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Where the shown data set comes from.
    /// </summary>
    public enum DataSource
    {
        Server,
        Archive
    }
}
