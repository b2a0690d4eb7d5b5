/*
 * Request message adding one required Guid, SettingsId, to BaseRequest; a request built without
 * assigning it sends Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteScalesRequest : BaseRequest
    {
        public DeleteScalesRequest() :
            base()
        {
            this.SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
