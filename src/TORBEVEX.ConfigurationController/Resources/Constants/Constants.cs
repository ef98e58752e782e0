/*
 * Holds compile-time string and int constants for the configuration window's fixed pages, grouped
 * in nested static classes and one enum inside NlsKeyConstants; nothing here runs or keeps state.
 * Because they are const, each value is copied into every assembly that uses it when that assembly
 * is compiled, so a changed value reaches another assembly only after it is rebuilt. Other code
 * receives the string values, not the constant names, and in some groups the two differ.
 */
namespace TORBEVEX.ConfigurationController.Resources.Constants
{
    /// <summary>
    /// Constants of the configuration window's fixed pages.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// NLS keys (each value is its own name), view ids, control tags and layout numbers of the general settings pages.
        /// </summary>
        public static class NlsKeyConstants
        {
            /// <summary>
            /// The keys are sorted in ordinal alphabetical order of their values, and all but
            /// UNIT_SECONDS start with CONFIG_; a new key keeps its value equal to its name and
            /// goes in its sorted place.
            /// </summary>
            public const string CONFIG_ETHERNET_IO_EIP = "CONFIG_ETHERNET_IO_EIP";
            public const string CONFIG_ETHERNET_IO_HOLD_UP_TIME = "CONFIG_ETHERNET_IO_HOLD_UP_TIME";
            public const string CONFIG_ETHERNET_IO_HOLD_UP_TIME_TITLE = "CONFIG_ETHERNET_IO_HOLD_UP_TIME_TITLE";
            /// <summary>
            /// PRIO2T and PRIT2O differ only in the order of O and T, as do the tags
            /// ParameterRpiO2T and ParameterRpiT2O further down.
            /// </summary>
            public const string CONFIG_ETHERNET_IO_PRIO2T = "CONFIG_ETHERNET_IO_PRIO2T";
            public const string CONFIG_ETHERNET_IO_PRIT2O = "CONFIG_ETHERNET_IO_PRIT2O";
            public const string CONFIG_ETHERNET_IO_TASK = "CONFIG_ETHERNET_IO_TASK";
            public const string CONFIG_EVENT_LOGGING = "CONFIG_EVENT_LOGGING";
            public const string CONFIG_FALLBACK = "CONFIG_FALLBACK";
            public const string CONFIG_IP_ADDRESS = "CONFIG_IP_ADDRESS";
            public const string CONFIG_IP_DEFAULT_GATEWAY = "CONFIG_IP_DEFAULT_GATEWAY";
            public const string CONFIG_IP_DEVICE_NAME = "CONFIG_IP_DEVICE_NAME";
            public const string CONFIG_IP_RACK_ID = "CONFIG_IP_RACK_ID";
            public const string CONFIG_IP_RACK_INFORMATION = "CONFIG_IP_RACK_INFORMATION";
            public const string CONFIG_IP_RACK_NUMBER = "CONFIG_IP_RACK_NUMBER";
            public const string CONFIG_IP_SETTINGS = "CONFIG_IP_SETTINGS";
            public const string CONFIG_IP_SLOT_NUMBER = "CONFIG_IP_SLOT_NUMBER";
            public const string CONFIG_IP_SUBNET_MASK = "CONFIG_IP_SUBNET_MASK";
            public const string CONFIG_NAVIGATION_GENERAL = "CONFIG_NAVIGATION_GENERAL";
            public const string CONFIG_NTP_CLIENT_CONFIG = "CONFIG_NTP_CLIENT_CONFIG";
            public const string CONFIG_NTP_SETTING = "CONFIG_NTP_SETTING";
            public const string CONFIG_POLLING_PERIOD = "CONFIG_POLLING_PERIOD";
            public const string CONFIG_PRIMARY_NTP_SERVER_IPADDRESS = "CONFIG_PRIMARY_NTP_SERVER_IPADDRESS";
            public const string CONFIG_SECONDARY_NTP_SERVER_IPADDRESS = "CONFIG_SECONDARY_NTP_SERVER_IPADDRESS";
            public const string CONFIG_SECURITY_ACCESS_CONTROL = "CONFIG_SECURITY_ACCESS_CONTROL";
            public const string CONFIG_SECURITY_AUTHED_ADDRESS_LIST = "CONFIG_SECURITY_AUTHED_ADDRESS_LIST";
            public const string CONFIG_SECURITY_EIP = "CONFIG_SECURITY_EIP";
            public const string CONFIG_SECURITY_ENFORCE_SECURITY = "CONFIG_SECURITY_ENFORCE_SECURITY";
            public const string CONFIG_SECURITY_FTP = "CONFIG_SECURITY_FTP";
            public const string CONFIG_SECURITY_GLOBAL_POLICY = "CONFIG_SECURITY_GLOBAL_POLICY";
            public const string CONFIG_SECURITY_HTTP = "CONFIG_SECURITY_HTTP";
            public const string CONFIG_SECURITY_SERVICES = "CONFIG_SECURITY_SERVICES";
            public const string CONFIG_SECURITY_SNMP = "CONFIG_SECURITY_SNMP";
            public const string CONFIG_SECURITY_UNLOCK_SECURITY = "CONFIG_SECURITY_UNLOCK_SECURITY";
            public const string CONFIG_SNMP_AGENT = "CONFIG_SNMP_AGENT";
            public const string CONFIG_SNMP_COMMUNITY = "CONFIG_SNMP_COMMUNITY";
            public const string CONFIG_SNMP_COMMUNITY_GET = "CONFIG_SNMP_COMMUNITY_GET";
            public const string CONFIG_SNMP_COMMUNITY_SET = "CONFIG_SNMP_COMMUNITY_SET";
            public const string CONFIG_SNMP_COMMUNITY_TRAP = "CONFIG_SNMP_COMMUNITY_TRAP";
            public const string CONFIG_SNMP_CONTACT = "CONFIG_SNMP_CONTACT";
            public const string CONFIG_SNMP_ENABLE = "CONFIG_SNMP_ENABLE";
            public const string CONFIG_SNMP_ENABLE_TRAP = "CONFIG_SNMP_ENABLE_TRAP";
            public const string CONFIG_SNMP_IP_MANAGER1 = "CONFIG_SNMP_IP_MANAGER1";
            public const string CONFIG_SNMP_IP_MANAGER2 = "CONFIG_SNMP_IP_MANAGER2";
            public const string CONFIG_SNMP_IP_MANAGERS = "CONFIG_SNMP_IP_MANAGERS";
            public const string CONFIG_SNMP_LOCATION = "CONFIG_SNMP_LOCATION";
            public const string CONFIG_SNMP_SECURITY = "CONFIG_SNMP_SECURITY";
            public const string CONFIG_TASK_STARTING_MODE = "CONFIG_TASK_STARTING_MODE";
            public const string CONFIG_TASK_STARTING_MODE_GROUP = "CONFIG_TASK_STARTING_MODE_GROUP";
            public const string CONFIG_TITLE_ETHERNET_IO = "CONFIG_TITLE_ETHERNET_IO";
            public const string CONFIG_TITLE_IP = "CONFIG_TITLE_IP";
            public const string CONFIG_TITLE_SECURITY = "CONFIG_TITLE_SECURITY";
            public const string CONFIG_TITLE_SNMP = "CONFIG_TITLE_SNMP";
            public const string CONFIG_UNIT_MS = "CONFIG_UNIT_MS";
            /// <summary>
            /// This is the only key here without the CONFIG_ prefix; it sits next to CONFIG_UNIT_MS
            /// as the other unit text.
            /// </summary>
            public const string UNIT_SECONDS = "UNIT_SECONDS";

            /// <summary>
            /// Unlike the keys, a view id's value is not its name: each value is "View" followed by
            /// the name without its View suffix. For example, IpDhcpView holds "ViewIpDhcp", so
            /// code comparing ids must use the value.
            /// </summary>
            public const string IpDhcpView = "ViewIpDhcp";
            public const string EthernetIoView = "ViewEthernetIo";
            public const string SecurityView = "ViewSecurity";
            public const string SnmpView = "ViewSnmp";
            public const string NtpClientConfigurationView = "ViewNtpClientConfiguration";

            /// <summary>
            /// All thirteen caption tags hold exactly their names.
            /// </summary>
            public const string CaptionAccessControl = "CaptionAccessControl";
            public const string CaptionAgent = "CaptionAgent";
            public const string CaptionCommunityNames = "CaptionCommunityNames";
            public const string CaptionEipParameters = "CaptionEipParameters";
            public const string CaptionGlobalPolicy = "CaptionGlobalPolicy";
            public const string CaptionHoldUpTime = "CaptionHoldUpTime";
            public const string CaptionIpSetting = "CaptionIpSetting";
            public const string CaptionNtpClientConfig = "CaptionNtpClientConfig";
            public const string CaptionRackInformation = "CaptionRackInformation";
            public const string CaptionSecurity = "CaptionSecurity";
            public const string CaptionSnmpManagers = "CaptionSnmpManagers";
            public const string CaptionStartingModel = "CaptionStartingModel";
            public const string CaptionTitleServices = "CaptionTitleServices";

            /// <summary>
            /// Each layout number is a plain literal and none is derived from another, so changing
            /// one never moves the others, even where values coincide, as INCREMENT_X and
            /// LabelUnitFakeControlWidth both do at 10.
            /// </summary>
            public const int INCREMENT_X = 10;
            public const int INCREMENT_Y = 50;
            /// <summary>
            /// These two names carry their own value, so a changed value would leave the name
            /// stating the old number.
            /// </summary>
            public const int X_POSITION_117 = 117;
            public const int X_POSITION_440 = 440;
            public const int UnitWithControlWidth = 520;
            public const int LabelUnitFakeControlWidth = 10;
            public const int ZeroControlSize = 0;
            public const int MinLabelWidthOfControl = 200;
            public const int DefaultUnitWidth = 40;
            public const int HEIGHT_OF_CAPTION = 80;
            public const int MIN_GAP = 15;
            public const int ROW_HEIGHT = 30;
            public const int CheckBoxXPosition = 400;

            /// <summary>
            /// Help topic ids of the pages.
            /// </summary>
            public enum HelpContent
            {
                /// <summary>
                /// Each member has an explicit number, so reordering the members keeps the ids. No
                /// member is 0, so default(HelpContent) matches none of them. The lowercase names
                /// are used as they stand.
                /// </summary>
                ConfigurationGeneralSettings = 1,
                ConfigurationTimeServerSettings = 2,
                ConfigurationIOSettings = 3,
                conftab_security = 4,
                conftab_snmp = 5
            }

            /// <summary>
            /// Action ids of the security page's buttons.
            /// </summary>
            public static class ButtonIdConstant
            {
                /// <summary>
                /// These ids share the names EnforceSecurity and UnlockSecurity with string tags in
                /// StaticEnumerations, so a reference must name its class to pick the int id rather
                /// than the string tag.
                /// </summary>
                public const int EnforceSecurity = 1;
                public const int UnlockSecurity = 2;
            }

            /// <summary>
            /// Control tags of the general settings pages: each equals the id of the parameter the control shows.
            /// </summary>
            public static class StaticEnumerations
            {
                /// <summary>
                /// Most tags hold exactly their names; the exceptions below differ only in letter
                /// case. Since the value is the parameter id, the value's spelling is the one that
                /// counts.
                /// </summary>
                public const string AccessControl = "AccessControl";
                public const string AuthedAddressList = "AuthedAddressList";
                /// <summary>
                /// The name starts lowercase but the value starts with an uppercase C, and the same
                /// holds for communitySetNew and communityTrapNew.
                /// </summary>
                public const string communityGetNew = "CommunityGetNew";
                public const string communitySetNew = "CommunitySetNew";
                public const string communityTrapNew = "CommunityTrapNew";
                public const string Contact = "Contact";
                public const string DeviceName = "DeviceName";
                public const string Eip = "Eip";
                public const string EnableAuthFailureTrap = "EnableAuthFailureTrap";
                public const string EnableSnmpManager = "EnableSnmpManager";
                public const string EnforceSecurity = "EnforceSecurity";
                public const string FallbackStrategy = "FallbackStrategy";
                public const string Ftp = "Ftp";
                public const string GatewayAddress = "GatewayAddress";
                public const string Http = "Http";
                public const string IPAddress = "IPAddress";
                public const string IpAddressManager1 = "IpAddressManager1";
                public const string IpAddressManager2 = "IpAddressManager2";
                public const string Location = "Location";
                public const string NTPSetting = "NTPSetting";
                public const string ParameterHoldUpTime = "ParameterHoldUpTime";
                public const string ParameterRackIdentification = "ParameterRackIdentification";
                public const string ParameterRackNumber = "ParameterRackNumber";
                public const string ParameterRpiO2T = "ParameterRpiO2T";
                public const string ParameterRpiT2O = "ParameterRpiT2O";
                public const string ParameterTask = "ParameterTask";
                public const string PollingPeriod = "PollingPeriod";
                /// <summary>
                /// The value writes Ntp where the name writes NTP, and the same holds for
                /// SecondaryNTPSvrIpAddress. Ordinal comparison, the default for string equality,
                /// treats the two spellings as different.
                /// </summary>
                public const string PrimaryNTPSvrIpAddress = "PrimaryNtpSvrIpAddress";
                public const string SecondaryNTPSvrIpAddress = "SecondaryNtpSvrIpAddress";
                public const string SlotNumber = "SlotNumber";
                public const string Snmp = "Snmp";
                public const string StartingMode = "StartingMode";
                public const string SubnetMask = "SubnetMask";
                public const string UnlockSecurity = "UnlockSecurity";
            }
        }
    }
}
