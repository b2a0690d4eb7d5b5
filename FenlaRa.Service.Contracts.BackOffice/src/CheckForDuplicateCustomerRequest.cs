/*
 * Asks whether a customer with the given identification number and state already exists. Both
 * strings start empty rather than null on a new request.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckForDuplicateCustomerRequest : BaseRequest
    {
        public CheckForDuplicateCustomerRequest() : base()
        {
            IdNumber = String.Empty;
            IdState = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public String IdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public String IdState { get; set; }
    }
}
