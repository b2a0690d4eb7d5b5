/*
 * Writes RowInformation rows as delimited text lines on top of StreamWriter. Generate stores the
 * delimiter and, if asked, writes a header line built from the first row's cell headers. WriteRow
 * orders cells by Sequence, joins their formatted values and strips the trailing delimiter.
 * GetFormattedValue wraps a value in quotes, doubling any inner quotes, when it contains a quote
 * or the delimiter. The two-character text backslash-t is treated as a real tab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.FlatFile
{
    public class CsvWriter : StreamWriter
    {
        public CsvWriter(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// With append false, an existing file is overwritten.
        /// </summary>
        public CsvWriter(string filename, bool append = false)
            : base(filename, append)
        {
        }

        public string Delimiter { get; private set; }

        /// <summary>
        /// hasHeaderBeenCreated defaults to true, so no header is written unless the caller passes
        /// false.
        /// </summary>
        public void Generate(IEnumerable<RowInformation> rows, string delimiter = ",",
            bool includeHeaders = false, bool hasHeaderBeenCreated = true)
        {
            Delimiter = delimiter;

            foreach (var row in rows)
            {
                // The header is written at most once per call, just before the first data row.
                if (includeHeaders && !hasHeaderBeenCreated)
                {
                    WriteRow(row, isHeader: true);
                    hasHeaderBeenCreated = true;
                }
                WriteRow(row);
            }
        }

        private void WriteRow(RowInformation row, bool isHeader = false)
        {
            var cells = row.CellCollection.OrderBy(c => c.Sequence);

            StringBuilder builder = new StringBuilder();

            foreach (var cell in cells)
            {
                builder.Append(isHeader ? GetFormattedValue(cell.Header) : GetFormattedValue(cell.Value));
                // The setting is compared with the verbatim two-character text backslash-t and
                // replaced by an actual tab character.
                if (Delimiter == @"\t")
                {
                    builder.Append('\t');
                }
                else
                {
                    builder.AppendFormat(Delimiter);
                }
            }

            // This removes the trailing separator. A row with no cells leaves the builder empty,
            // and shrinking it then throws.
            if (Delimiter == @"\t")
            {
                builder.Length--;
            }
            else
            {
                builder.Length = builder.Length - Delimiter.Length;
            }
            WriteLine(builder.ToString());
        }

        private string GetFormattedValue(object value)
        {
            // A null value becomes an empty field.
            if (value == null) return string.Empty;

            var output = value.ToString();
            if (Delimiter == @"\t")
            {
                 // In tab mode, a quote or tab triggers quoting. For example, a"b is written as
                 // "a""b".
                 if (output.IndexOf('"') != -1 || output.IndexOf('\t') != -1)
                {
                    output = "\"" + output.Replace("\"", "\"\"") + "\"";
                }
            }
            else
            {
                if (output.IndexOf('"') != -1 || output.IndexOf(Delimiter, StringComparison.Ordinal) != -1)
                {
                    output = "\"" + output.Replace("\"", "\"\"") + "\"";
                }
            }

            return output;
        }
    }
}
