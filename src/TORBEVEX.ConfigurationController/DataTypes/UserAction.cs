namespace TORBEVEX.ConfigurationController.DataTypes
{
    /// <summary>
    /// Update reasons the UI connectors push to the window: view data after a triggered action or an address list
    /// change, and a reload of the NTP page.
    /// </summary>
    public enum UserAction
    {
        TriggerAction = 110,
        UpdateAuthedAddressParameters = 113,
        NtpChanged = 115
    }
}
