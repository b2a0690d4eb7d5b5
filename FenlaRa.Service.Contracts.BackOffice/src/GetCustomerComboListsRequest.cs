using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request for Getting the customer information needed to build a form or query of forms
    /// </summary>
    public class GetCustomerComboListsRequest : BaseRequest
    {
        /// <summary>
        /// YardId starts empty and must be set by the caller.
        /// </summary>
        public GetCustomerComboListsRequest()
            : base()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
