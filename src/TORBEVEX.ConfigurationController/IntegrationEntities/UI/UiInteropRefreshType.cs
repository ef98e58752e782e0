namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI
{
    /// <summary>
    /// Update reason that hands the window new view data to map onto its controls.
    /// </summary>
    public enum UiInteropRefreshType
    {
        RefreshAll = 100
    }
}
