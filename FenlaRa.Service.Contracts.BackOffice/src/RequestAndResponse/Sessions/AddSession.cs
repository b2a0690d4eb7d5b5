/*
 * Requests a new session of a numeric session type for a named workstation. The response adds
 * nothing to its base.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{

    /// <summary>
    /// SessionType is a plain int, so nothing in this type limits its range.
    /// </summary>
    public class AddSessionRequest : BaseRequest
    {

        /// <summary>
        /// SessionType 
        /// </summary>
        [DataMember]
        public int SessionType { get; set; }


        /// <summary>
        /// CreatedByWorkstation 
        /// </summary>
        [DataMember]
        public string CreatedByWorkstation { get; set; }


    }

    public class AddSessionResponse : BaseResponse
    {

    }
}
