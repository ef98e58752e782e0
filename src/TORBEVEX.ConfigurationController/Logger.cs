/*
 * Static ILogger holder shared by all callers; it is null until assigned.
 */
using TORBEVEX.Interop.Interfaces;

namespace TORBEVEX.ConfigurationController
{
    public static class Logger
    {
        public static ILogger LoggerInstance { get; set; }
    }

}
