/*
 * Names the pack list to unlock by Guid. The default is Guid.Empty, unlike the ticket lock and
 * unlock requests, which default to a new random Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockPackListRequest : BaseRequest
    {
        public UnlockPackListRequest()
        {
            PackListId = Guid.Empty;
        }

        /// <summary>
        /// Gets/Sets the pcaklist id stored in database.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }
    }
}
