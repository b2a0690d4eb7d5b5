/*
 * Carries a customer identifier and a bar code string for prepaid preregistration.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PrepaidPreregistrationRequest : BaseRequest
    {
        public PrepaidPreregistrationRequest()
        {
            // Defaults are Guid.Empty and an empty string, not null.
            CustomerId = Guid.Empty;
            BarCode = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
