/*
 * Returns the recalculated amount due as a decimal, which stays 0 until the service assigns it.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetRecalculatedInvoiceAmountResponse : BaseResponse
    {
        public GetRecalculatedInvoiceAmountResponse()
        {
            AmountDue = 0;
        }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }
    }
}
