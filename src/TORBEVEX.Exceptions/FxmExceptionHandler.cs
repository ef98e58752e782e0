/*
 * Both public entry points feed one private Log method, which sends the exception's declaring
 * type, method name, message and details to the shared logger at error level and swallows any
 * failure.
 */
using System;
using TORBEVEX.ConfigurationController;
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.Exceptions
{
    /// <summary>
    /// Writes caught exceptions to the host's log; never throws.
    /// </summary>
    public static class FxmExceptionHandler
    {
        public static void LogException(FxmException exception)
        {
            Log(exception, exception?.Details);
        }

        public static void LogSystemException(Exception exception)
        {
            Log(exception, null);
        }

        private static void Log(Exception exception, string details)
        {
            try
            {
                var method = exception?.TargetSite;
                // Details take precedence over the inner exception's text; a null exception,
                // missing target site or absent logger leads to empty strings or no entry, not an
                // error.
                Logger.LoggerInstance?.LogMessage(LoggerLevel.Error, method?.DeclaringType?.FullName ?? string.Empty,
                    method?.Name ?? string.Empty, exception?.Message ?? string.Empty,
                    details ?? exception?.InnerException?.ToString() ?? string.Empty);
            }
            catch (Exception)
            {
                // the log sink failing must not break the caller
            }
        }
    }
}
