/*
 * Pairs a record id with a customer's default payment method, given both as an optional method id
 * and as text. PayMethodId starts null, so no default is set until one is assigned.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class CustomerDefaultPaymentInformation
    {
        public CustomerDefaultPaymentInformation()
        {
            Id = Guid.Empty;
            PayMethodId = null;
            PaymentMethod = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? PayMethodId { get; set; }
        [DataMember(IsRequired = true)]
        public string PaymentMethod { get; set; }
    }
}
