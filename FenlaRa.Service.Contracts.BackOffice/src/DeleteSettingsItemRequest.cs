/*
 * Request message with one required Guid, Id, on top of BaseRequest, set to Guid.Empty by the
 * constructor until a caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteSettingsItemRequest : BaseRequest
    {
        public DeleteSettingsItemRequest() :
            base()
        {
            this.Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
