/*
 * Checks that a text, read with the invariant culture, is a number within an inclusive range, and
 * keeps a fixed error message naming that range.
 */
using System.Globalization;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Accepts numbers from min to max, bounds included.
    /// </summary>
    public class ValidatorNumericRangeDouble : IValidator
    {
        private readonly double _min;
        private readonly double _max;

        public ValidatorNumericRangeDouble(double min, double max)
        {
            _min = min;
            _max = max;
            ErrorMessage = string.Format(CultureInfo.InvariantCulture, "The value must be a number from {0} to {1}.", min, max);
        }

        public string ErrorMessage { get; }

        public bool IsValid(string value)
        {
            // Text that does not parse fails before the range is checked; under NumberStyles.Float
            // "1e3" reads as 1000, while "NaN" parses but fails both comparisons.
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)
                && number >= _min && number <= _max;
        }
    }
}
