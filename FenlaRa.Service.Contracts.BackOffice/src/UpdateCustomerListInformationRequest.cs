/*
 * Request wrapping one customer update record; the constructor creates it empty so callers set its
 * fields rather than assigning a new one.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateCustomerListInformationRequest : BaseRequest
    {
        public UpdateCustomerListInformationRequest()
        {
            Customer = new CustomerUpdateListInformation();
        }

        [DataMember(IsRequired = true)]
        public CustomerUpdateListInformation Customer { get; set; }
    }
}
