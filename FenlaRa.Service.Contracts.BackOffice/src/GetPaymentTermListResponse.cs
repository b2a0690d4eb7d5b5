/*
 * Response message returning PaymentTermListInformation entries in Terms, a list the constructor
 * creates empty so a result with no entries is zero-length, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentTermListResponse : BaseResponse
    {
        public GetPaymentTermListResponse() :
            base()
        {
            Terms = new List<PaymentTermListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PaymentTermListInformation> Terms { get; set; }
    }
}
