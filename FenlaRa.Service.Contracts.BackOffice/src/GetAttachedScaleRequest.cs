/*
 * Request contract for one item by Id, with a required SuppressRecordNotFound flag.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using System;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAttachedScaleRequest : BaseRequest
    {
        public GetAttachedScaleRequest()
        {
            this.Id = Guid.Empty;
            // The flag defaults to false and Id to Guid.Empty.
            this.SuppressRecordNotFound = false;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public bool SuppressRecordNotFound { get; set; }
    }
}
