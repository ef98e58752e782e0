using System.Globalization;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// An IPv4 address parameter in dotted-quad text.
    /// </summary>
    public class IpAddressControlViewModel : TypedParameterControlViewModel<string>
    {
        /// <summary>
        /// Stores the text; it is valid when it is four numbers from 0 to 255 separated by dots.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            string[] parts = value?.Split('.');
            bool valid = parts != null && parts.Length == 4
                && parts.All(p => p.Length > 0 && p.Length <= 3 && p.All(c => c >= '0' && c <= '9') && int.Parse(p, CultureInfo.InvariantCulture) <= 255);
            ValidatorError = valid ? string.Empty : "The value is not an IPv4 address.";
            Valid = valid;
            Value = value;
        }

        public override string ConvertValueToString()
        {
            return Value;
        }
    }
}
