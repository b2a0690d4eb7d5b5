using System.Globalization;
using System.Linq;

namespace FenlaRa.Client.Helpers
{
    /// <summary>
    /// Cash-register style entry: keyed digits fill the number from the right across the decimal
    /// places, so 1, 2, 3 with two places reads 1.23. Once a decimal point is keyed, keys are
    /// appended as typed.
    /// </summary>
    public class RightToLeftTextInput
    {
        private readonly int _decimalPlaces;
        private string _digits = string.Empty;

        public RightToLeftTextInput(int decimalPlaces)
        {
            _decimalPlaces = decimalPlaces;
        }

        public bool HasDecimalBeenPressed { get; set; }

        public string AppendValue(string currentValue, string key)
        {
            if (key == ".")
            {
                HasDecimalBeenPressed = true;
                return (_digits.TrimStart('0').Length == 0 ? "0" : _digits.TrimStart('0')) + ".";
            }
            if (HasDecimalBeenPressed)
                return currentValue + key;
            _digits += key;
            return GetFormatedValue(_digits);
        }

        /// <summary>
        /// The digits of the value with the decimal point placed before the last decimal places,
        /// e.g. "123" reads "1.23" with two places.
        /// </summary>
        public string GetFormatedValue(string value)
        {
            var digits = new string((value ?? string.Empty).Where(char.IsDigit).ToArray()).TrimStart('0');
            if (_decimalPlaces <= 0)
                return digits.Length == 0 ? "0" : digits;
            digits = digits.PadLeft(_decimalPlaces + 1, '0');
            return digits.Substring(0, digits.Length - _decimalPlaces) + CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator
                   + digits.Substring(digits.Length - _decimalPlaces);
        }

        public void Reset()
        {
            _digits = string.Empty;
            HasDecimalBeenPressed = false;
        }
    }
}
