/*
 * Holds a size mode, a constant size and a parameter reference.
 */
namespace TORBEVEX.CipDatatypes
{
    public class FxmCipSize
    {
        public FxmCipSizeMode Mode { get; set; }

        public uint Constant { get; set; }

        public string ParameterReference { get; set; }
    }
}
