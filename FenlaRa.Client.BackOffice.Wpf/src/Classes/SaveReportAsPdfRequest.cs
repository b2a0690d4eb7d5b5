/*
 * Input for a report export: report id, target directory, optional file name, report parameters
 * and an identifier used in generated names. The constructor sets empty values so that an empty
 * FileName makes the export build one.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class SaveReportAsPdfRequest
    {
        public SaveReportAsPdfRequest()
        {
            Directory = string.Empty;
            FileName = string.Empty;
            Parameters = new List<ReportParameterViewModel>();
            ReportId = Guid.Empty;
            UniqueIdentifier = string.Empty;
        }
        public string Directory { get; set; }
        public string FileName { get; set; }
        public List<ReportParameterViewModel> Parameters { get; set; }
        public Guid ReportId { get; set; }
        public string UniqueIdentifier { get; set; }
    }
}
