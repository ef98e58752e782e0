using System;
using System.IO;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Appends log lines to "NAME.log" beside this assembly once initialized, to the console before that
    /// or when the file cannot be written. Lines below the configured level are dropped.
    /// </summary>
    public class LogService : ILogService
    {
        private LogLevel _level = LogLevel.Debug;
        private string _path;

        public void Initialize(LogLevel level, string name)
        {
            _level = level;
            _path = Path.Combine(Path.GetDirectoryName(typeof(LogService).Assembly.Location), name + ".log");
        }

        public void LogMessage(LogLevel level, string source, string message)
        {
            if (level < _level)
            {
                return;
            }

            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level,-5} {source}: {message}";
            if (_path == null || !TryAppend(line))
            {
                Console.Error.WriteLine(line);
            }
        }

        private bool TryAppend(string line)
        {
            try
            {
                File.AppendAllText(_path, line + Environment.NewLine);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
