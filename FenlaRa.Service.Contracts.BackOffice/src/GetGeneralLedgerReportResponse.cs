/*
 * Returns general ledger report rows as a list of GlPurchasesAndPaymentsReportInformation,
 * together with a list of ReportExtendedDateInfo and a list of name and value pairs.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// General Ledger report.
    /// </summary>
    public class GetGeneralLedgerReportResponse : BaseResponse
    {
        /// <summary>
        /// All three lists start empty, so a fresh response holds empty collections rather than
        /// null.
        /// </summary>
        public GetGeneralLedgerReportResponse()
        {
            ReportData = new List<GlPurchasesAndPaymentsReportInformation>();
            DateRange = new List<ReportExtendedDateInfo>();
            Parameters = new List<KeyValuePair<string, object>>();
        }

        /// <summary>
        /// Each value is typed as object, so any kind of value can sit under a name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<KeyValuePair<string, object>> Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public List<GlPurchasesAndPaymentsReportInformation> ReportData { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }
    }
}
