namespace TORBEVEX.Exceptions
{
    /// <summary>
    /// The configuration image's checksum could not be built.
    /// </summary>
    public class FxmChecksumException : FxmException
    {
        public FxmChecksumException(string message, string details)
            : base(message, details)
        {
        }
    }
}
