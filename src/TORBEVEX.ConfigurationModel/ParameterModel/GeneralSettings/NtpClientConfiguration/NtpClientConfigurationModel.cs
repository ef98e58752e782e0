namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.NtpClientConfiguration
{
    /// <summary>
    /// The NTP client settings, created by the NTP page's connector.
    /// </summary>
    public class NtpClientConfigurationModel : BaseViewModel
    {
        public NtpClientConfigurationModel()
            : base("NtpClientConfiguration")
        {
        }

        /// <summary>Parameter ids.</summary>
        public static class ParameterId
        {
            public const string PrimaryNtpSvrIpAddress = "PrimaryNtpSvrIpAddress";
        }
    }
}
