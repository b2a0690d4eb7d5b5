using System;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class EnumHelper
    {
        /// <summary>
        /// One entry per member in declaration order; the display text is the member name, so it
        /// parses back with Enum.Parse.
        /// </summary>
        public static IEnumerable<EnumInformation> GetEnumInformation<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<object>().Select(v => new EnumInformation { EnumValue = v, DisplayText = v.ToString() }).ToList();
        }
    }

    public class EnumInformation
    {
        public object EnumValue { get; set; }
        public string DisplayText { get; set; }
    }
}
