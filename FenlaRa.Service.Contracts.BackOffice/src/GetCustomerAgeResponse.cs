/*
 * Returns a customer's age and birth date. BirthDate starts null and Age starts at 0, so a reader
 * should check BirthDate for null before trusting an Age of 0.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerAgeResponse : BaseResponse
    {
        public GetCustomerAgeResponse()
            : base()
        {
            BirthDate = null;
            Age       = 0;
        }

        [DataMember(IsRequired = true)]
        public Int32 Age { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? BirthDate { get; set; }
    }
}
