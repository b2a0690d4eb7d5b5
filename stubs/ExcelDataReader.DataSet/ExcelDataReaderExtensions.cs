// Stands in for ExcelDataReader.DataSet (the DataSet extension of ExcelDataReader 3, not served here): AsDataSet.
using System;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataTableConfiguration
    {
        /// <summary>True: the first row of each sheet names the columns.</summary>
        public bool UseHeaderRow { get; set; }
    }

    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        /// <summary>Reads every sheet into a table of the same name.</summary>
        public static DataSet AsDataSet(this IExcelDataReader self, ExcelDataSetConfiguration configuration)
        {
            var dataSet = new DataSet();
            self.Reset();
            do
            {
                var tableConfiguration = configuration.ConfigureDataTable(self);
                var table = new DataTable(self.Name);
                var first = true;
                while (self.Read())
                {
                    if (first)
                    {
                        for (var i = 0; i < self.FieldCount; i++)
                        {
                            var name = tableConfiguration.UseHeaderRow ? Convert.ToString(self.GetValue(i)) : null;
                            if (string.IsNullOrEmpty(name) || table.Columns.Contains(name)) name = "Column" + i;
                            table.Columns.Add(name, typeof(object));
                        }
                        first = false;
                        if (tableConfiguration.UseHeaderRow) continue;
                    }
                    var values = new object[table.Columns.Count];
                    for (var i = 0; i < values.Length && i < self.FieldCount; i++)
                        values[i] = self.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(values);
                }
                dataSet.Tables.Add(table);
            } while (self.NextResult());
            return dataSet;
        }
    }
}
