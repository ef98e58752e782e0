using System.Xml.Serialization;
using TORBEVEX.CipDatatypes;

namespace TORBEVEX.VariableEditor.DataModel
{
    /// <summary>
    /// An IO variable of a slave device's page. Offsets and sizes are those of the device's IO data.
    /// </summary>
    [XmlInclude(typeof(BitVariableInfo))]
    public class VariableInfo
    {
        /// <summary>The id the model gives the variable; empty for a variable not yet in a model.</summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; } = string.Empty;

        public string Descriptor { get; set; }

        public string Unit { get; set; }

        public VarTypes Type { get; set; }

        /// <summary>Byte offset in the device's IO data.</summary>
        public uint Offset { get; set; }

        /// <summary>Number of elements; 0 for a scalar.</summary>
        public uint ArrayCount { get; set; }

        public uint BitOffset { get; set; }

        public uint BitSize { get; set; }

        public FxmCipDatatype FdtCipDataType { get; set; }
    }
}
