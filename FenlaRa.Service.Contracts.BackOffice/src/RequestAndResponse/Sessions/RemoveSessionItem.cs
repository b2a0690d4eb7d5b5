/*
 * Removes a list of items, given by their Guids, from the session named by SessionId. The response
 * adds nothing.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{

    /// <summary>
    /// ItemIds has no initializer, so it is null unless the caller assigns a list.
    /// </summary>
    public class RemoveSessionItemRequest : BaseRequest
    {
        #region public DataContracts
        /// <summary>
        /// SessionId 
        /// </summary>
        [DataMember]
        public Guid SessionId { get; set; }
        #endregion
        /// <summary>
        /// Items contenidos en sesión a remover.
        /// </summary>
        [DataMember]
        public List<Guid> ItemIds { get; set; }
    }

    public class RemoveSessionItemResponse : BaseResponse
    {

    }
}
