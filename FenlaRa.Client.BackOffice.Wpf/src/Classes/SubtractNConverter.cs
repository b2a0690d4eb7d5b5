/*
 * Value converter that lowers a bound number by a fixed amount supplied as the binding parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Subtracts the converter parameter from a number, never going below zero.
    /// </summary>
    public class SubtractNConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both numbers are read with the binding's culture, e.g. 30 with parameter 50 gives 0
            // rather than -20.
            return Math.Max(0d, System.Convert.ToDouble(value, culture) - System.Convert.ToDouble(parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture) + System.Convert.ToDouble(parameter, culture);
        }
    }
}
