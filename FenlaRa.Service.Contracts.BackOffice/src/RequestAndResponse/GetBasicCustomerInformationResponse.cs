/*
 * Returns one BasicCustomerInformation. The constructor pre-creates it, so a freshly built reply
 * holds an empty object rather than null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetBasicCustomerInformationResponse : BaseResponse
    {
        public GetBasicCustomerInformationResponse()
        {
            BasicCustomerInformation = new BasicCustomerInformation();
        }

        [DataMember(IsRequired = true)]
        public BasicCustomerInformation BasicCustomerInformation { get; set; }
    }
}
