/*
 * Checks that a text, read with the invariant culture, is a whole number within an inclusive
 * range, and keeps a fixed error message naming that range.
 */
using System.Globalization;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Accepts integers from min to max, bounds included.
    /// </summary>
    public class ValidatorNumericRangeSigned : IValidator
    {
        private readonly long _min;
        private readonly long _max;

        public ValidatorNumericRangeSigned(long min, long max)
        {
            _min = min;
            _max = max;
            ErrorMessage = string.Format(CultureInfo.InvariantCulture, "The value must be an integer from {0} to {1}.", min, max);
        }

        public string ErrorMessage { get; }

        public bool IsValid(string value)
        {
            // NumberStyles.Integer allows surrounding whitespace and a leading sign but no decimal
            // point, so "5.0" fails; a number beyond the long range fails to parse.
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long number)
                && number >= _min && number <= _max;
        }
    }
}
