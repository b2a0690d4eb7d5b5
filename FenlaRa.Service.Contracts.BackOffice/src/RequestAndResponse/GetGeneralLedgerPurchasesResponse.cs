/*
 * Paginated reply for the purchases report, using the same row type as the payments reply. The row
 * list starts empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerPurchasesResponse : RequestAndResponse.Other.PaginatedResponse
    {
        public GetGeneralLedgerPurchasesResponse()
        {
            ReportInformationList = new List<GlPurchasesAndPaymentsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<GlPurchasesAndPaymentsReportInformation> ReportInformationList { get; set; }
    }
}
