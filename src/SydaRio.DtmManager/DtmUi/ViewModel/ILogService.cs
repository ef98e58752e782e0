namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Writes log lines of the DTM user interface.
    /// </summary>
    public interface ILogService
    {
        void LogMessage(LogLevel level, string source, string message);
    }
}
