/*
 * Names one session, by SessionId, whose last-active date is to be updated. The response carries
 * nothing beyond its base.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{

    public class UpdateSessionDateLastActiveRequest : BaseRequest
    {
        #region public DataContracts
        /// <summary>
        /// SessionId 
        /// </summary>
        [DataMember]
        public Guid SessionId { get; set; }
        #endregion
    }

    public class UpdateSessionDateLastActiveResponse : BaseResponse
    {

    }
}
