/*
 * Reports whether a customer's requirements are met. RequirementsMet starts false, so a response
 * that is never filled in reads as not met.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCustomerRequirementsResponse : BaseResponse
    {
        public CheckCustomerRequirementsResponse()
            : base()
        {
            RequirementsMet = false;
        }

        [DataMember(IsRequired = true)]
        public Boolean RequirementsMet { get; set; }
    }
}
