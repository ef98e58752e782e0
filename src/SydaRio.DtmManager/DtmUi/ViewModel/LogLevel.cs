namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Severity of a log line, lowest first. Warn and Warning are one level.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Warning = Warn,
        Error
    }
}
