namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// The NTP client settings handed to the PRM generator; PollingPeriod in seconds.
    /// </summary>
    public class NtpClientConfigurationParameters
    {
        public bool EnabledNtp { get; set; }

        public string PrimaryServer { get; set; }

        public string SecondaryServer { get; set; }

        public ushort PollingPeriod { get; set; }
    }
}
