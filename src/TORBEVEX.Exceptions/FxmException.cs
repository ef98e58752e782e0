using System;

namespace TORBEVEX.Exceptions
{
    /// <summary>
    /// The product's exception: a message, optional details for the log and an optional inner exception.
    /// </summary>
    public class FxmException : Exception
    {
        public FxmException(string message)
            : base(message)
        {
        }

        public FxmException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public FxmException(string message, string details)
            : base(message)
        {
            Details = details;
        }

        public FxmException(string message, string details, Exception innerException)
            : base(message, innerException)
        {
            Details = details;
        }

        public string Details { get; }
    }
}
