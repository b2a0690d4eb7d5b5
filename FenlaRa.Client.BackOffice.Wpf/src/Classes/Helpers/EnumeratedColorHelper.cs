using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Gives each member of an enum its own colour from the standard palette, by the member's
    /// position in the enum.
    /// </summary>
    public static class EnumeratedColorHelper
    {
        public static SolidColorBrush GetEnumeratedColor(Type enumType, string memberName)
        {
            var index = Array.IndexOf(Enum.GetNames(enumType), memberName);
            if (index < 0) return new SolidColorBrush(Colors.Transparent);
            var palette = ColorPallet.Standard;
            return new SolidColorBrush(palette[index % palette.Count].Color ?? Colors.Transparent);
        }

        /// <summary>
        /// The colour of every member except the excluded ones, by member name.
        /// </summary>
        public static Dictionary<string, SolidColorBrush> GetEnumeratedColors(Type enumType, List<string> excludedNames)
        {
            return Enum.GetNames(enumType).Where(n => !excludedNames.Contains(n)).ToDictionary(n => n, n => GetEnumeratedColor(enumType, n));
        }
    }
}
