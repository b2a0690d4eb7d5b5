using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{
    /// <summary>
    /// Requests a session over one item (ItemId) or several (ItemIds); with IsSessionTakeover set
    /// the request asks to take over an existing session.
    /// </summary>
    public class GetNewSessionRequest : BaseRequest
    {

        /// <summary>
        /// IsSessionTakeover 
        /// </summary>
        [DataMember]
        public bool IsSessionTakeover { get; set; }

        /// <summary>
        /// SessionType del sessión que deseas obtener
        /// </summary>
        [DataMember]
        public int SessionType { get; set; }

        /// <summary>
        /// Item a verificar
        /// </summary>
        [DataMember]
        public Guid ItemId { get; set; }

        /// <summary>
        /// Items a verificar
        /// </summary>
        [DataMember]
        public List<Guid> ItemIds { get; set; }

        /// <summary>
        /// SessionItemType 
        /// </summary>
        [DataMember]
        public int SessionItemType { get; set; }


        /// <summary>
        /// WorkstationName del workstation que solicita el sessión
        /// </summary>
        [DataMember]
        public string WorkstationName { get; set; }


    }

    // ReSharper disable once ClassNeverInstantiated.Global
    public class GetNewSessionResponse : BaseResponse
    {
        /// <summary>
        /// WasSessionObtained 
        /// </summary>
        [DataMember]
        public bool WasSessionObtained { get; set; }

        /// <summary>
        /// CreatedByUser
        /// </summary>
        [DataMember]
        public BasicUserInformation CreatedByUser { get; set; }

        /// <summary>
        /// SessionId
        /// </summary>
        [DataMember]
        public Guid? SessionId { get; set; }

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
        /// TimeUntilExpired
        /// </summary>
        [DataMember]
        public DateTime? TimeUntilExpired { get; set; }

        /// <summary>
        /// ExpirationDate
        /// </summary>
        [DataMember]
        public DateTime ExpirationDate { get; set; }
    }
}
