/*
 * Request message carrying one required Guid, Id, on top of BaseRequest; the constructor starts it
 * at Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocalComputerSettingsItemRequest : BaseRequest
    {
        public GetLocalComputerSettingsItemRequest() :
            base()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
