/*
 * Response holding two CustomerListInformation values, the customer itself and its bill-to
 * customer.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerListInformationResponse : BaseResponse
    {
        /// <summary>
        /// When DataContractSerializer reads a message it does not run this constructor, so the
        /// empty objects exist only on instances created in code.
        /// </summary>
        public GetCustomerListInformationResponse()
        {
            Customer = new CustomerListInformation();
            BillToCustomer = new CustomerListInformation();
        }

        [DataMember(IsRequired = true)]
        public CustomerListInformation Customer { get; set; }

        [DataMember(IsRequired = true)]
        public CustomerListInformation BillToCustomer { get; set; }
    }
}
