namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// State of parameters, from least to most severe (Offline apart). The framework sets Unchanged, Changed and
    /// ChangedAndErrorsDetected; Valid (changes without errors) and Invalid (changes with errors) are other names
    /// for Changed and ChangedAndErrorsDetected.
    /// </summary>
    public enum ParameterState
    {
        None,
        Unchanged,
        Changed,
        ChangedAndErrorsDetected,
        Offline,
        Valid = Changed,
        Invalid = ChangedAndErrorsDetected
    }
}
