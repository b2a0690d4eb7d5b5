/*
 * Appends a separator and a second string only when that string has visible text. For example,
 * "a".Concatenate("b", ", ") gives "a, b", and "a".Concatenate(" ", ", ") gives "a".
 */
using System.Text;

namespace FenlaRa.Client.Helpers.Extensions
{
    public static class StringExtensions
    {
        public static string Concatenate(this string val1, string val2, string separator = "")
        {
            var sb = new StringBuilder(val1);

            if (!string.IsNullOrWhiteSpace(val2))
            {
                sb.Append(separator);
                sb.Append(val2);
            }

            return sb.ToString();
        }
    }
}
