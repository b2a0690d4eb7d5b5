using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to load a collection of <see cref="MobilePackListInformation"/>
    /// </summary>
    public class GetMobilePackListInformationRequest : BaseRequest
    {
        /// <summary>
        /// Each filter starts at an empty or zero value so all required members are always sent.
        /// </summary>
        public GetMobilePackListInformationRequest()
        {
            YardId = Guid.Empty;
            // BeginningDate travels as a string, so its format is whatever the handler parses.
            BeginningDate = string.Empty;
            ContractId = Guid.Empty;
            // PackStatus is a plain int here, not the PackStatus enum used elsewhere.
            PackStatus = 0;
        }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// BeginningDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BeginningDate { get; set; }

        /// <summary>
        /// PackStatus
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PackStatus { get; set; }

        /// <summary>
        /// ContractId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }
    }
}
