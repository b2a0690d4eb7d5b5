/*
 * Writes the list to a CSV file, but only when the parameter list holds an entry named "CSV",
 * whose TextValue is the file path. A CsvSerializer is built for T by reflection. Its
 * UseTextQualifier is set to true, and its Serialize method is called with the open stream and the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System.Reflection;
using System.IO;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers
{
    public static class CsvHelper
    {
        public static void HandleParameterIfExists<T>(this List<ReportParameterInformation> reportParameterInformationList, IList<T> data)
        {
            var csvReportParameter = reportParameterInformationList.FirstOrDefault(x => x.ParameterName == "CSV");
            if (csvReportParameter != null)
            {
                // FileMode.Create overwrites any existing file at that path, and the using block
                // closes the stream once Serialize returns.
                using (var stream = new FileStream(csvReportParameter.TextValue, FileMode.Create, FileAccess.Write))
                {
                    var genericCsvSerializerType = typeof(CsvSerializer<>).MakeGenericType(typeof(T));
                    var genericCsvWriter = Activator.CreateInstance(genericCsvSerializerType);

                    var property = genericCsvSerializerType.GetProperty("UseTextQualifier");
                    property?.SetValue(genericCsvWriter, true, null);

                    var method = genericCsvSerializerType.GetMethod("Serialize");
                    method?.Invoke(genericCsvWriter, new object[] { stream, data });
                }
            }
        }
    }
}
