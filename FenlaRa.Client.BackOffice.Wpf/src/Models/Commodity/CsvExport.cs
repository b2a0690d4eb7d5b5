using System.Collections.Generic;
using System.IO;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    /// <summary>
    /// Writes rows to a CSV file: a header of the public property names, then one line per row,
    /// every value quoted.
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
            using (var stream = File.Create(path))
            {
                new CsvSerializer<T> { UseTextQualifier = true }.Serialize(stream, _rows);
            }
        }
    }
}
