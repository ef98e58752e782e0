using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.CipDatatypes;
using TORBEVEX.VariableEditor.DataModel;

namespace SydaRio.DtmManager.Parameter.TORBEVEXParameters
{
    /// <summary>
    /// An IO variable of a slave device's variable page; its value is the variable name.
    /// </summary>
    public class ConfigVariableOfflineParameter : ValueParameter<string>
    {
        public ConfigVariableOfflineParameter(string id)
            : base(id, string.Empty)
        {
        }

        public string VarName
        {
            get => Value;
            set => Value = value;
        }

        public string VarComment { get; set; }

        public string VarDescriptor { get; set; }

        public string VarUnit { get; set; }

        public VarTypes VarType { get; set; }

        /// <summary>Byte offset of the variable in the page.</summary>
        public uint VarOffset { get; set; }

        public uint VarArrayCount { get; set; }

        public uint VarBitOffset { get; set; }

        public uint VarBitSize { get; set; }

        /// <summary>Bit index within its byte (bit pages).</summary>
        public uint VarPosition { get; set; }

        public FxmCipDatatype VarFdtCipDataType { get; set; }

        /// <summary>The variable is dirty when any of its data differs from the committed variable.</summary>
        protected override bool HasSameValue(ParameterCore committed)
        {
            var other = (ConfigVariableOfflineParameter)committed;
            return VarName == other.VarName && VarComment == other.VarComment && VarDescriptor == other.VarDescriptor && VarUnit == other.VarUnit
                && VarType == other.VarType && VarOffset == other.VarOffset && VarArrayCount == other.VarArrayCount && VarBitOffset == other.VarBitOffset
                && VarBitSize == other.VarBitSize && VarPosition == other.VarPosition && VarFdtCipDataType == other.VarFdtCipDataType;
        }
    }
}
