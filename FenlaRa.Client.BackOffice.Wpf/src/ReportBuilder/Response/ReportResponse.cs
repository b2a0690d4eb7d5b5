/*
 * Holds a success flag and the path of a generated database file.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response
{
    public class ReportResponse
    {
        public bool Success { get; set; }
        public string DatabasePath { get; set; }
    }
}
