/*
 * Holds a single static, process-wide flag named PrivateDialogEnabled.
 */
namespace QuavoLix
{
    public class DtmInfoProxy
    {
        public static bool PrivateDialogEnabled { get; set; }

    }
}
