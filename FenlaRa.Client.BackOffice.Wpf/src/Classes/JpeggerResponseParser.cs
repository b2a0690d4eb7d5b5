/*
 * Turns a line-based text reply into a list of objects of type T. Parse pulls every NAME=<value>
 * pair out of each line. It looks up the writable property that NameMatches accepts and stores the
 * pair's value after ToValue converts it, unwrapping nullable property types first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Reads a Jpegger reply: one row per line, each column as NAME=&lt;value&gt;. A column fills the
    /// property whose Display name or own name matches it, ignoring case.
    /// </summary>
    public class JpeggerResponseParser : IParser
    {
        /// <summary>
        /// Group 1 is the column name (letters, digits, underscore); group 2 runs to the first
        /// '&gt;', so a value may be empty but cannot itself contain '&gt;'.
        /// </summary>
        private static readonly Regex Field = new Regex(@"(\w+)=<([^>]*)>");

        public IEnumerable<T> Parse<T>(string value)
        {
            var rows = new List<T>();
            if (string.IsNullOrEmpty(value)) return rows;
            var properties = typeof(T).GetProperties().Where(p => p.CanWrite).ToList();
            foreach (var line in value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var matches = Field.Matches(line);
                // A line holding no pair yields no row.
                if (matches.Count == 0) continue;
                var row = Activator.CreateInstance<T>();
                foreach (Match match in matches)
                {
                    // The first matching property wins, a column with no property is dropped, and
                    // a repeated column overwrites the earlier value.
                    var property = properties.FirstOrDefault(p => NameMatches(p, match.Groups[1].Value));
                    if (property != null)
                        property.SetValue(row, ToValue(match.Groups[2].Value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// A flag arrives as 1/0 or true/false; numbers use the invariant culture.
        /// </summary>
        private static object ToValue(string text, Type type)
        {
            // Any other text, such as "yes", reads as false; for non-bool types unreadable text
            // such as "" makes ChangeType throw.
            if (type == typeof(bool)) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static bool NameMatches(PropertyInfo property, string column)
        {
            var display = property.GetCustomAttribute<DisplayAttribute>();
            return string.Equals(property.Name, column, StringComparison.OrdinalIgnoreCase)
                   || (display != null && string.Equals(display.Name, column, StringComparison.OrdinalIgnoreCase));
        }
    }
}
