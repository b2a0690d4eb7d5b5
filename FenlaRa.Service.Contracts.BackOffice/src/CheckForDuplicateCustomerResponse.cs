/*
 * Returns the duplicate check as a flag plus the ids of the matching customers. The constructor
 * sets IsDuplicate to false and creates an empty list; nothing here keeps the flag and the list
 * count in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckForDuplicateCustomerResponse : BaseResponse
    {
        public CheckForDuplicateCustomerResponse()
            : base()
        {
            IsDuplicate = false;
            CustomerIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIdList { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean IsDuplicate { get; set; }
    }
}
