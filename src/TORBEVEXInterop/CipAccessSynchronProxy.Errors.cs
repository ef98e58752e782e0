using System;
using Fdt.Communication;

namespace TORBEVEXInterop
{
    public partial class CipAccessSynchronProxy
    {
        /// <summary>
        /// The native error string names the error; a name the FDT error type does not know gives Unknown.
        /// </summary>
        private static unsafe CommunicationErrorType TranslateCommunicationError(_bstr_t* error)
        {
            CommunicationErrorType errorType;
            string name = InteropConverter.FromBstrToSystemString(error);
            return Enum.TryParse(name, true, out errorType) && Enum.IsDefined(typeof(CommunicationErrorType), errorType)
                ? errorType
                : CommunicationErrorType.Unknown;
        }
    }
}
