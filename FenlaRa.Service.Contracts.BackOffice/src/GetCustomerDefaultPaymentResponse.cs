/*
 * Response message adding one required PaymentMethod value, DefaultPaymentMethod, to the members
 * BaseResponse already serializes.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerDefaultPaymentResponse : BaseResponse
    {
        [DataMember(IsRequired = true)]
        public PaymentMethod DefaultPaymentMethod { get; set; }
    }
}
