using TORBEVEX.ConfigurationDataTypes;

namespace TORBEVEX.PrmFileGenerator
{
    /// <summary>
    /// All inputs of the module's binary configuration (PRM) image; a null section is left out of the image.
    /// </summary>
    public class PrmDataSource
    {
        public CipProcessData ProcessData { get; set; }

        public CetControlParameter ControlParameters { get; set; }

        public PrmGeneratorExtendParameter ExtendParameters { get; set; }

        public PlcTask CurrentTask { get; set; }

        /// <summary>
        /// The Base64 of the CAN head-bus binary from the CAN configuration import; null or empty when there is none.
        /// </summary>
        public string BinaryConfiguration { get; set; }

        /// <summary>
        /// The CAN head-bus baud rate in kbit/s.
        /// </summary>
        public ushort BaudRate { get; set; }

        public sbyte ActiveProfileId { get; set; }

        public SnmpParameters SnmpSectionParameters { get; set; }

        public AuthedAddressesInfo SecurityPageParameters { get; set; }

        public NtpClientConfigurationParameters NtpPageParameters { get; set; }

        public DtmInformation DtmInfo { get; set; }
    }
}
