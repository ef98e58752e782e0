namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The host's log sink.
    /// </summary>
    public interface ILogger
    {
        void LogMessage(LoggerLevel level, string className, string methodName, string message, string details);
    }
}
