/*
 * Response for the CashierReport01 selection that pairs the report rows, held in the shared
 * generic report container, with a list of VisiblePaymentTypesInformation entries. The constructor
 * creates both, so neither is null on a new instance.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CashierReport01SelectionResponse : BaseResponse
    {
        public CashierReport01SelectionResponse()
        {
            ReportItems = new Information.Report.ReportInformation<CashierReport01SelectionInformation>();
            VisibleTypes = new List<VisiblePaymentTypesInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Information.Report.ReportInformation<CashierReport01SelectionInformation> ReportItems { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<VisiblePaymentTypesInformation> VisibleTypes { get; set; }
    }
}
