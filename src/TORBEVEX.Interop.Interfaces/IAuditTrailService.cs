namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The frame's audit trail: one record a changed variable.
    /// </summary>
    public interface IAuditTrailService
    {
        void RecordVariableChange(string name, string oldValue, string newValue);
    }
}
