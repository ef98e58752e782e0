namespace TORBEVEX.CipDatatypes
{
    /// <summary>
    /// The definition of an assembly member: identifier (the FDT idref), name (the member's tag), CIP type, size and comment.
    /// Two definitions are equal when all of these are.
    /// </summary>
    public class FxmAssemblyMemberDefinition
    {
        public FxmAssemblyMemberDefinition()
        {
        }

        public FxmAssemblyMemberDefinition(string identifier, string name, FxmCipDatatype dataType, uint sizeInBit, string comment)
        {
            Identifier = identifier;
            Tag = name;
            DataType = dataType;
            BitLength = sizeInBit;
            Comment = comment;
        }

        public string Identifier { get; set; }

        public string Tag { get; set; }

        public FxmCipDatatype DataType { get; set; }

        public uint BitLength { get; set; }

        public string Comment { get; set; }

        public override bool Equals(object obj)
        {
            return obj is FxmAssemblyMemberDefinition other && Identifier == other.Identifier && Tag == other.Tag
                && DataType == other.DataType && BitLength == other.BitLength && Comment == other.Comment;
        }

        public override int GetHashCode()
        {
            return (Identifier ?? string.Empty).GetHashCode() ^ (int)BitLength;
        }
    }
}
