namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The standard buttons of the action area.
    /// </summary>
    public enum StandardActionButtonId
    {
        Ok,
        Cancel,
        Apply
    }
}
