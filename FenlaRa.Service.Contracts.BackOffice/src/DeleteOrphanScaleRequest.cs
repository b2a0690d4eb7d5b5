/*
 * Request message holding one required Guid, SettingsId, beyond BaseRequest; if the caller never
 * assigns it, it goes out as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteOrphanScaleRequest : BaseRequest
    {
        public DeleteOrphanScaleRequest() :
            base()
        {
            this.SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
