/*
 * Request locating a pack by a long TagNumber together with a string Prefix, a string
 * InternalPackNumber and a YardId; the strings start empty rather than null.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackByTagNumberRequest : BaseRequest
    {
        public GetPackByTagNumberRequest()
        {
            Prefix = string.Empty;
            InternalPackNumber = string.Empty;
            YardId = Guid.Empty;
        }

        /// <summary>
        /// TagNumber has no constructor default, so an unset request sends 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TagNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Prefix { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalPackNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
