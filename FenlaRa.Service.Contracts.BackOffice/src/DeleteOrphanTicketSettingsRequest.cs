/*
 * Request message adding one required Guid, SettingsId, to BaseRequest; the constructor sets
 * Guid.Empty, so an unassigned request carries that value.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteOrphanTicketSettingsRequest : BaseRequest
    {
        public DeleteOrphanTicketSettingsRequest() :
            base()
        {
            SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
