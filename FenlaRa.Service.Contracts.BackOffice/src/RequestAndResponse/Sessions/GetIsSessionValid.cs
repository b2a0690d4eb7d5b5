/*
 * Checks whether a given session is still valid for a kind of session item. The request passes the
 * whole current-session information object rather than just an id. The response reports the
 * verdict along with the session's creating user, its workstation and its last-active time.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{

    /// <summary>
    /// CurrentSession has no initializer, so it is null unless the caller sets it.
    /// </summary>
    public class GetIsSessionValidRequest : BaseRequest
    {
        /// <summary>
        /// CurrentSession 
        /// </summary>
        [DataMember]
        public CurrentSessionInformation CurrentSession { get; set; }

        /// <summary>
        /// SessionItemType 
        /// </summary>
        [DataMember]
        public int SessionItemType { get; set; }


    }

    // ReSharper disable once ClassNeverInstantiated.Global
    public class GetIsSessionValidResponse : BaseResponse
    {
        /// <summary>
        /// IsSessionValid 
        /// </summary>
        [DataMember]
        public bool IsSessionValid { get; set; }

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
