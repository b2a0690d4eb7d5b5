/*
 * Asks to add one item to a session and reports whether it was added. The reply also gives the
 * session's creating user, its workstation and its last-active time. The item and its kind are
 * passed as a Guid and an int code.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{

    public class AddSessionItemRequest : BaseRequest
    {
        /// <summary>
        /// SessionId 
        /// </summary>
        [DataMember]
        public Guid SessionId { get; set; }

        /// <summary>
        /// ItemId names the item to attach to the session given by SessionId.
        /// </summary>
        [DataMember]
        public Guid ItemId { get; set; }

        /// <summary>
        /// SessionItemType is an int code, and this type applies no range check to it.
        /// </summary>
        [DataMember]
        public int SessionItemType { get; set; }

    }

    // ReSharper disable once ClassNeverInstantiated.Global
    public class AddSessionItemResponse : BaseResponse
    {

        /// <summary>
        /// WasItemAdded
        /// </summary>
        [DataMember]
        public bool WasItemAdded { get; set; }

        /// <summary>
        /// CreatedByUser
        /// </summary>
        [DataMember]
        public BasicUserInformation CreatedByUser { get; set; }

        /// <summary>
        /// CreatedByWorkstation
        /// </summary>
        [DataMember]
        public string CreatedByWorkstation { get; set; }

        /// <summary>
        /// DateLastActive
        /// </summary>
        [DataMember]
        public DateTime DateLastActive { get; set; }
    }
}
