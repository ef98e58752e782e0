namespace TORBEVEX.VariableEditor.DataModel
{
    /// <summary>
    /// A variable of a bit page.
    /// </summary>
    public class BitVariableInfo : VariableInfo
    {
        /// <summary>The bit's index within its byte.</summary>
        public uint Position { get; set; }
    }
}
