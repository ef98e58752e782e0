namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.SnmpSettings
{
    /// <summary>
    /// The SNMP settings, created by the SNMP page's connector.
    /// </summary>
    public class SnmpModel : BaseViewModel
    {
        public SnmpModel()
            : base("Snmp")
        {
        }
    }
}
