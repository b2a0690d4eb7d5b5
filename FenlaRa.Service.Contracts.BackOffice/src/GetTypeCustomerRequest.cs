/*
 * Request contract carrying one required FreightCarrier flag alongside what BaseRequest holds.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTypeCustomerRequest : BaseRequest
    {
        [DataMember(IsRequired = true)]
        public bool FreightCarrier { get; set; }
    }
}
