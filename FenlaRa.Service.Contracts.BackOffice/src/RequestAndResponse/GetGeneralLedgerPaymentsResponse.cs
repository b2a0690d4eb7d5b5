/*
 * Base reply shared by the cash, check, EzCash and write-off payment responses. It holds one list
 * of report rows, which starts empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerPaymentsResponse : BaseResponse
    {
        public GetGeneralLedgerPaymentsResponse()
        {
            ReportInformationList = new List<GlPurchasesAndPaymentsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<GlPurchasesAndPaymentsReportInformation> ReportInformationList { get; set; }
    }

}
