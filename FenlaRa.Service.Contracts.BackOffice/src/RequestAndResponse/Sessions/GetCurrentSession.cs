/*
 * Looks up the current session for one item. The reply says whether a session was found and gives
 * its creator, workstation, last-active time and expiration date. SessionId is marked
 * IgnoreDataMember, so the serializer leaves it out: a value set on the sending side arrives as
 * Guid.Empty on the other side.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{

    /// <summary>
    /// ItemId is the only lookup key this request adds to its base.
    /// </summary>
    public class GetCurrentSessionRequest : BaseRequest
    {
        /// <summary>
        /// ItemId 
        /// </summary>
        [DataMember]
        public Guid ItemId { get; set; }

    }

    // ReSharper disable once ClassNeverInstantiated.Global
    public class GetCurrentSessionResponse : BaseResponse
    {
        [DataMember]
        public bool WasSessionFound { get; set; }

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


        /// <summary>
        /// SessionId
        /// </summary>
        [IgnoreDataMember]
        public Guid SessionId { get; set; }

        /// <summary>
        /// ExpirationDate
        /// </summary>
        [DataMember]
        public DateTime ExpirationDate { get; set; }

    }
}
