// Stand-in for the FDT Group's communication datatypes (Fdt.Datatypes.dll), which can't be had here: the error record
// of a communication response and the response of a CIP transaction.
namespace Fdt.Communication
{
    public enum CommunicationErrorType
    {
        Unknown,
        Timeout,
        ConnectionFailed,
        DeviceError
    }

    public class CommunicationError
    {
        public CommunicationErrorType Error { get; set; }

        public string DtmSystemGuiLabel { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorDescriptor { get; set; }
    }
}

namespace Fdt.Communication.Cip
{
    public class CipTransactionResponse
    {
        public CommunicationError ErrorInformation { get; set; }
    }
}
