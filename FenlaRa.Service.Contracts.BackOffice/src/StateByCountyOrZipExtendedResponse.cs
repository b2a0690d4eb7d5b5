/*
 * State by county or zip report reply plus a RecordCount starting at 0; base ReportData is created
 * first.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class StateByCountyOrZipExtendedResponse : StateByCountyOrZipReportResponse
    {
        public StateByCountyOrZipExtendedResponse()
        {
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
