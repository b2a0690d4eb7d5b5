/*
 * Save request carrying one pack and an optional ticket item id, built on SessionUpdateRequest;
 * the pack starts as an empty object.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePackRequest : SessionUpdateRequest
    {
        public SavePackRequest()
        {
            Pack = new PackInformation();
        }

        [DataMember(IsRequired = true)]
        public PackInformation Pack { get; set; }

        /// <summary>
        /// Nullable but required: the element must appear in the message, though it may be nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? TicketItemId { get; set; }
    }
}
