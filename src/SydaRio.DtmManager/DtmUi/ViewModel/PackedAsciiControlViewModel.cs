using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A text parameter stored as packed ASCII: upper case, characters 0x20 to 0x5F only.
    /// </summary>
    public class PackedAsciiControlViewModel : TextControlViewModel
    {
        public override void ApplyValueFromString(string value)
        {
            string text = value?.ToUpperInvariant();
            base.ApplyValueFromString(text);
            if (Valid && text != null && text.Any(c => c < ' ' || c > '_'))
            {
                ValidatorError = "Only the characters ' ' to '_' can be stored as packed ASCII.";
                Valid = false;
            }
        }
    }
}
