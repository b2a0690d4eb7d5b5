/*
 * Export result carrying the written file's full path, which starts as an empty string rather than
 * null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class SaveReportAsPdfResponse : BaseResponse
    {
        public SaveReportAsPdfResponse()
        {
            FullFilePath = string.Empty;
        }
        public string FullFilePath { get; set; }
    }
}
