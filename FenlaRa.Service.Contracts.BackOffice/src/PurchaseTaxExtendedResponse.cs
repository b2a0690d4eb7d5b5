/*
 * Extends the tax report response with a RecordCount that starts at 0. The report items come from
 * TaxReportResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PurchaseTaxExtendedResponse : TaxReportResponse
    {
        public PurchaseTaxExtendedResponse()
        {
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
