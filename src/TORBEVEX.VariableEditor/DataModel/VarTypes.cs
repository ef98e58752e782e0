namespace TORBEVEX.VariableEditor.DataModel
{
    /// <summary>
    /// Data type of an IO variable.
    /// </summary>
    public enum VarTypes
    {
        BOOL,
        Boolean = BOOL,
        BYTE,
        WORD,
        DWORD,
        INTEGER,
        DINTEGER,
        REAL,
        VARX,
        DATE
    }
}
