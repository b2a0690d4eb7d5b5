// Stand-in for Telerik Reporting (a report renderer not served by any registry): a processor that renders nothing and sends nothing to a printer.
using System.Collections;
using System.Drawing.Printing;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        public PrintController PrintController { get; set; }

        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            var report = (reportSource as InstanceReportSource)?.ReportDocument;
            return new RenderingResult
            {
                DocumentBytes = new byte[0],
                DocumentName = report?.Name ?? "Report",
                Extension = format.ToLowerInvariant()
            };
        }

        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
        }
    }

    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public string Extension { get; set; }
    }
}
