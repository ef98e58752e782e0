/*
 * Pairs a format mode with a string reference to a format id.
 */
namespace TORBEVEX.CipDatatypes
{
    public class FxmCipFormat
    {
        public FxmCipFormatMode Mode { get; set; }

        public string IdReference { get; set; }
    }
}
