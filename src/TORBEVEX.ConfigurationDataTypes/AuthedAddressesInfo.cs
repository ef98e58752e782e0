using System.ComponentModel;

namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// The security page's authorised-address list with the service flags.
    /// UpdateAuthedAddressList false means only the flags, ReadOnly and ErrorMessage (an NLS key) are meant.
    /// </summary>
    public class AuthedAddressesInfo
    {
        public BindingList<AuthedAddress> AuthedAddresses { get; set; } = new BindingList<AuthedAddress>();

        public bool EnableFtpService { get; set; }

        public bool EnableSnmpService { get; set; }

        public bool EnableHttpService { get; set; }

        public bool EnableEipService { get; set; }

        public bool ReadOnly { get; set; }

        public string ErrorMessage { get; set; }

        public bool UpdateAuthedAddressList { get; set; }
    }
}
