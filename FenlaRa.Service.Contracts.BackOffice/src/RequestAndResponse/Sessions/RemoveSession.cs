/*
 * Removes the one session named by SessionId. The response has no members beyond its base.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{
    public class RemoveSessionRequest : BaseRequest
    {
        #region public DataContracts
        /// <summary>
        /// SessionId 
        /// </summary>
        [DataMember]
        public Guid SessionId { get; set; }
        #endregion
    }

    public class RemoveSessionResponse : BaseResponse
    {

    }
}
