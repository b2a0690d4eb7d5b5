/*
 * Response with a single ShowCard flag that starts false, so a response nobody fills reads as not
 * showing the card.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ShowCustomerCertificateResponse : BaseResponse
    {
        public ShowCustomerCertificateResponse()
        {
            ShowCard = false;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool ShowCard { get; set; }
    }
}
