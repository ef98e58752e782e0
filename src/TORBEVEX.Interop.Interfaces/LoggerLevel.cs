/*
 * Severity passed to ILogger.LogMessage; Info and Error are the only values.
 */
namespace TORBEVEX.Interop.Interfaces
{
    public enum LoggerLevel
    {
        Info,
        Error
    }
}
