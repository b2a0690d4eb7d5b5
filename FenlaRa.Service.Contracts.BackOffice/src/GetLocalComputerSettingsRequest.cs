/*
 * Request message adding one required Guid, Id, to BaseRequest; a request built without assigning
 * it sends Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocalComputerSettingsRequest : BaseRequest
    {
        public GetLocalComputerSettingsRequest() :
            base()
        {
            this.Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
