/*
 * Carries SNMP settings as plain strings and flags with no validation or defaults, so each string
 * stays null and each flag false until it is set.
 */
namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// The SNMP settings handed to the PRM generator.
    /// </summary>
    public class SnmpParameters
    {
        public string IpAddressManager1 { get; set; }

        public string IpAddressManager2 { get; set; }

        public string SysLocation { get; set; }

        public string SysContact { get; set; }

        public bool EnableSnmpManager { get; set; }

        public string GetCommunityName { get; set; }

        public string SetCommunityName { get; set; }

        public string TrapCommunityName { get; set; }

        public bool EnableAuthFailureTrap { get; set; }
    }
}
