/*
 * Returns a customer's check information in one object. The object is created in the constructor,
 * so a response built in code never holds a null there.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerCheckInformationResponse : BaseResponse
    {
        public GetCustomerCheckInformationResponse()
        {
            CustomerCheckInfo = new CustomerCheckInformation();
        }

        [DataMember(IsRequired = true)]
        public CustomerCheckInformation CustomerCheckInfo { get; set; }
    }
}
