/*
 * Returns the 1-based number of a current-culture month name, exact match only; no match gives 0.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class Month
    {
        public static int ToInt(this string month)
        {
            return Array.IndexOf(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthNames, month) + 1;
        }
    }
}
