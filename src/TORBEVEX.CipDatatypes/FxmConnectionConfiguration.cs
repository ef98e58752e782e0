/*
 * Pairs one size description with one format description.
 */
namespace TORBEVEX.CipDatatypes
{
    public class FxmConnectionConfiguration
    {
        public FxmCipSize Size { get; set; }

        public FxmCipFormat Format { get; set; }
    }
}
