namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// One authorised address of the security page; Tag is the id of its parameter.
    /// </summary>
    public class AuthedAddress
    {
        public string Tag { get; set; }

        public string IpAddress { get; set; }

        public SubnetState EnableSubnet { get; set; }

        public string SubnetMask { get; set; }

        public bool EnableFtp { get; set; }

        public bool EnableHttp { get; set; }

        public bool EnableSnmp { get; set; }

        public bool EnableEip { get; set; }
    }
}
