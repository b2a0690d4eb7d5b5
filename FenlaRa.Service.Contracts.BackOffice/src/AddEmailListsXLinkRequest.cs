/*
 * Request to link a list of email list ids to one referenced record, of a given
 * EmailListXLinkType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AddEmailListsXLinkRequest : BaseRequest
    {
        /// <summary>
        /// Sets an empty id list and Guid.Empty for objects built in code; a deserialized request
        /// skips this constructor, and IsRequired makes a missing member fail instead.
        /// </summary>
        public AddEmailListsXLinkRequest()
        {
            EmailListIdList = new List<Guid>();
            RefId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> EmailListIdList { get; set; }

        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }

        [DataMember(IsRequired = true)]
        public EmailListXLinkType Type { get; set; }
    }
}
