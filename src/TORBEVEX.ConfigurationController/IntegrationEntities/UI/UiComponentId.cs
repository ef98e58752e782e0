namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI
{
    /// <summary>
    /// Update reason that makes the window reload the view data of one page.
    /// </summary>
    public enum UiComponentId : short
    {
        SnmpId = 116
    }
}
