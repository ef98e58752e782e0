/*
 * String constants that callers pass as text keys for labels and units. Nothing in this class uses
 * them.
 */
namespace TORBEVEX.ConfigurationModel.ParameterModel
{
    /// <summary>
    /// NLS keys of the model's parameter texts; each value is the key's own name.
    /// </summary>
    public static class ResourceIDs
    {
        /// <summary>
        /// Because nameof gives the identifier, renaming a constant also changes its key, which
        /// then has to match the resource entry it looks up.
        /// </summary>
        public const string CONFIG_IP_ADDRESS = nameof(CONFIG_IP_ADDRESS);
        public const string CONFIG_IP_SUBNET_MASK = nameof(CONFIG_IP_SUBNET_MASK);
        public const string CONFIG_IP_DEFAULT_GATEWAY = nameof(CONFIG_IP_DEFAULT_GATEWAY);
        public const string CONFIG_IP_DHCP_ENABLED = nameof(CONFIG_IP_DHCP_ENABLED);
        public const string CONFIG_IP_DEVICE_NAME = nameof(CONFIG_IP_DEVICE_NAME);
        public const string CONFIG_IP_ORIGINAL_RACK_ID = nameof(CONFIG_IP_ORIGINAL_RACK_ID);
        public const string CONFIG_IP_SLOT_NUMBER = nameof(CONFIG_IP_SLOT_NUMBER);
        public const string CONFIG_IP_RACK_ID = nameof(CONFIG_IP_RACK_ID);
        public const string CONFIG_IP_RACK_NUMBER = nameof(CONFIG_IP_RACK_NUMBER);
        public const string UNIT_EMPTY = nameof(UNIT_EMPTY);
        public const string UNIT_DASH = nameof(UNIT_DASH);
    }
}
