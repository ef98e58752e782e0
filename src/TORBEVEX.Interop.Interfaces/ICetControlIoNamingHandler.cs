namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The engineering frame's naming rules for IO variables and their sub fields.
    /// </summary>
    public interface ICetControlIoNamingHandler
    {
        bool IsValidVariableName(string name);

        bool IsValidSubFieldName(string name);

        /// <summary>
        /// Gives a valid sub field name made from the given one, or an empty string when it cannot be repaired.
        /// </summary>
        string CreateValidSubFieldName(string name);
    }
}
