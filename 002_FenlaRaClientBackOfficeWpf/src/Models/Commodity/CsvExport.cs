using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    /// <summary>
    /// Writes rows to a CSV file: a header of the public property names, then one line per row.
    /// Values with a comma, quote or line break are quoted.
    /// </summary>
    public class CsvExport<T>
    {
        private readonly List<T> _rows;

        public CsvExport(List<T> rows)
        {
            _rows = rows;
        }

        public void ExportToFile(string path)
        {
            var properties = typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", properties.Select(p => Quote(p.Name))));
            foreach (var row in _rows)
            {
                csv.AppendLine(string.Join(",", properties.Select(p => Quote(Convert.ToString(p.GetValue(row, null), CultureInfo.InvariantCulture)))));
            }
            File.WriteAllText(path, csv.ToString(), Encoding.UTF8);
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
