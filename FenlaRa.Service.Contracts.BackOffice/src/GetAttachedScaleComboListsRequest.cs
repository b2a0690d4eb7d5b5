/*
 * Request contract naming a settings id and an item id for which the combo lists are fetched; both
 * are required.
 */
using System.Runtime.Serialization;
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAttachedScaleComboListsRequest : BaseRequest
    {
        public GetAttachedScaleComboListsRequest()
        {
            // Both ids start as Guid.Empty until the caller sets them.
            this.SettingsId = Guid.Empty;
            this.Id = Guid.Empty;
        }

        [DataMember(IsRequired=true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }
    }
}
