/*
 * Returns the summary scale purchase rows in a ReportInformation<SummaryScalePurchaseInformation>
 * wrapper, which the constructor creates empty. SummaryScalePurchaseExtendedResponse builds on
 * this class and adds its own lists.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SummaryScalePurchaseResponse : BaseResponse
    {
        public SummaryScalePurchaseResponse()
        {
            SummaryScaleInfo = new ReportInformation<SummaryScalePurchaseInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<SummaryScalePurchaseInformation> SummaryScaleInfo { get; set; }
    }
}
