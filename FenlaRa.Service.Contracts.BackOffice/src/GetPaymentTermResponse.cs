/*
 * Response message returning one PaymentTermInformation in Term, which the constructor creates
 * empty so a response built in code starts non-null.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentTermResponse : BaseResponse
    {
        public GetPaymentTermResponse() :
            base()
        {
            this.Term = new PaymentTermInformation();
        }

        [DataMember(IsRequired = true)]
        public PaymentTermInformation Term { get; set; }
    }
}
