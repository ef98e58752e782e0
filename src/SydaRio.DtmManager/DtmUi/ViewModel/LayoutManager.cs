namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// How a generic view places its controls: by LocationX/LocationY, or by Column/NewRow.
    /// </summary>
    public enum LayoutManager
    {
        Absolute,
        Relative
    }
}
