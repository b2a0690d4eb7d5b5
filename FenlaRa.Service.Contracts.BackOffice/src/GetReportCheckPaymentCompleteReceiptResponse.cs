/*
 * Returns the complete check payment receipt as one CheckPaymentReceiptCompleteInfomation object.
 * It is created in the constructor, so ReceiptItems is not null on a new response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportCheckPaymentCompleteReceiptResponse : BaseResponse
    {
        public GetReportCheckPaymentCompleteReceiptResponse()
            : base()
        {
            ReceiptItems = new CheckPaymentReceiptCompleteInfomation();
        }

        [DataMember(IsRequired = true)]
        public CheckPaymentReceiptCompleteInfomation ReceiptItems { get; set; }
    }
}
