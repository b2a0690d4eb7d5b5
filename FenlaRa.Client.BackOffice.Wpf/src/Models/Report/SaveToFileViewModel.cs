using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Loads a report from its definition and parameters and renders it to a file (PDF or JPEG)
    /// instead of showing it.
    /// </summary>
    public class SaveToFileViewModel
    {
        /// <summary>
        /// The report is loaded at once; Report stays null when its XML cannot be read. isImage and
        /// isCard tell which export the caller will ask for; the export method itself picks the
        /// rendering.
        /// </summary>
        public SaveToFileViewModel(string reportDefinition, string reportTypeName, List<ReportParameterViewModel> parameters, bool isImage, bool isCard = false)
        {
            ReportDefinition = reportDefinition;
            ReportTypeName = reportTypeName;
            Parameters = parameters;
            LoadReport();
        }

        public List<ReportParameterViewModel> Parameters { get; set; }

        public FenlaRaReport Report { get; private set; }

        public string ReportDefinition { get; set; }

        public string ReportTypeName { get; set; }

        /// <summary>
        /// Writes the PDF into the directory under the FILENAME parameter's text; false when that
        /// fails.
        /// </summary>
        public bool ExportToPdf(string directory)
        {
            var fileName = Parameters.FirstOrDefault(p => p.ParameterName == "FILENAME");
            return fileName != null && Export("PDF", null, Path.Combine(directory, fileName.TextValue)) != null;
        }

        /// <summary>
        /// Returns the path written, or null when the report could not be loaded or written.
        /// </summary>
        public string ExportToJpg(string directory, string fileName)
        {
            return Export("IMAGE", new Hashtable { { "OutputFormat", "JPEG" } }, Path.Combine(directory, fileName));
        }

        private string Export(string format, Hashtable deviceInfo, string path)
        {
            if (Report == null) return null;
            try
            {
                var result = new ReportProcessor().RenderReport(format, new InstanceReportSource { ReportDocument = Report }, deviceInfo ?? new Hashtable());
                File.WriteAllBytes(path, result.DocumentBytes);
                return path;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
                return null;
            }
        }

        private void LoadReport()
        {
            var reportGenerator = new ReportGenerator
            {
                ReportDefinition = ReportDefinition,
                ReportParameters = new List<ReportParameterViewModel>(Parameters),
                ReportTypeName = ReportTypeName,
                Report = new FenlaRaReport()
            };
            if (!reportGenerator.LoadReport()) return;
            Report = reportGenerator.Report;
            // Custom paper has no size in the XML, so it comes from the generator, as for printing.
            if (Report.PageSettings.PaperKind == PaperKind.Custom && !Report.PageSettings.ContinuousPaper)
                Report.PageSettings.PaperSize = reportGenerator.PaperSize;
        }
    }
}
