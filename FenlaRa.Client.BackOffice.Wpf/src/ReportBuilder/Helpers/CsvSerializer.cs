/*
 * Writes the readable, non-indexed public properties of T as columns, in the order GetProperties
 * returns them. Each value is converted with the invariant culture, so numbers and dates do not
 * change with the user's locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers
{
    /// <summary>
    /// Writes rows as CSV: a header of the public property names, then one line per row.
    /// </summary>
    public class CsvSerializer<T>
    {
        public bool UseTextQualifier { get; set; }

        public void Serialize(Stream stream, IList<T> data)
        {
            var properties = typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            var writer = new StreamWriter(stream, Encoding.UTF8);
            writer.WriteLine(string.Join(",", properties.Select(p => Field(p.Name))));
            foreach (var row in data)
                writer.WriteLine(string.Join(",", properties.Select(p => Field(Convert.ToString(p.GetValue(row, null), CultureInfo.InvariantCulture)))));
            // The writer is flushed but not disposed, so the caller's stream stays open.
            writer.Flush();
        }

        private string Field(string value)
        {
            value = value ?? string.Empty;
            // Null becomes an empty field. With the qualifier on, a value like a"b is written as
            // "a""b".
            return UseTextQualifier ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
