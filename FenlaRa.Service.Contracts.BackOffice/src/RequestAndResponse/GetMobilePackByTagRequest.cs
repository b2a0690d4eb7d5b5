using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to load a collection of <see cref="PackInformation"/>
    /// </summary>
    public class GetMobilePackByTagRequest : BaseRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMobilePackByTagRequest()
        {
            // Both start null so an unset tag or yard can be told apart from a real value.
            PackNumber = null;
            YardId = null;
        }

        /// <summary>
        /// PackNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? PackNumber { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? YardId { get; set; }
    }
}
