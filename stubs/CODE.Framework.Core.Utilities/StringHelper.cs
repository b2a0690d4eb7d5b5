// Stands in for CODE Framework (an outside application framework not served by any registry): StringHelper.
using System.Text;

namespace CODE.Framework.Core.Utilities
{
    public static class StringHelper
    {
        /// <summary>
        /// "ThisIsATest" becomes "This Is A Test".
        /// </summary>
        public static string SpaceCamelCase(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var sb = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                if (i > 0 && char.IsUpper(text[i]) && text[i - 1] != ' ') sb.Append(' ');
                sb.Append(text[i]);
            }
            return sb.ToString();
        }
    }
}
