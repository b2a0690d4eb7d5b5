/*
 * Request message holding a single Guid, Id, on top of what BaseRequest carries; a request built
 * without setting Id sends Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteLocalComputerSettingsItemRequest : BaseRequest
    {
        public DeleteLocalComputerSettingsItemRequest() :
            base()
        {
            this.Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
