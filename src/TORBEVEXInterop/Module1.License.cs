using TORBEVEX.Exceptions;

internal partial class Module1
{
    /// <summary>
    /// The runtime licence check of the diagnosis part. No licence is available here, so it refuses: it always throws.
    /// </summary>
    unsafe internal static void InitRuntimeLicense(CDiagnosisModelInteropHandler* __this)
    {
        throw new FxmException("No runtime licence for the diagnosis part is available.");
    }
}
