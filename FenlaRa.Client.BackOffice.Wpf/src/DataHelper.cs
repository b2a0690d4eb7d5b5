using System;
using System.Globalization;

namespace FenlaRa.Client.BackOffice.Wpf
{
    /// <summary>
    /// Conversions that give a default instead of throwing on null or unreadable values; usable as
    /// extension methods anywhere in the client.
    /// </summary>
    public static class DataHelper
    {
        public static string ToStringSafe(this object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 0 for null, DBNull or text that is not a whole number.
        /// </summary>
        public static int ToIntegerSafe(this object value)
        {
            int result;
            return int.TryParse(ToStringSafe(value), NumberStyles.Integer, CultureInfo.CurrentCulture, out result) ? result : 0;
        }

        /// <summary>
        /// DateTime.MinValue for null, DBNull or text that is not a date.
        /// </summary>
        public static DateTime ToDateTimeSafe(this object value)
        {
            if (value is DateTime) return (DateTime)value;
            DateTime result;
            return DateTime.TryParse(ToStringSafe(value), CultureInfo.CurrentCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }
    }
}
