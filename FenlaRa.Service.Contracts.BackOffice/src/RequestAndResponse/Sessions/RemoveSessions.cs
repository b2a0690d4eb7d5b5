using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{
    /// <summary>
    /// Has no DataMember, so Sessions is serialized according to how BaseRequest is marked; with no
    /// constructor it is null unless assigned.
    /// </summary>
    public class RemoveSessionsRequest : BaseRequest
    {
        ///<summary>
        /// Sessions
        /// Lista de sesiones a remover.
        /// </summary>
        public List<System.Guid> Sessions { get; set; }
    }

    public class RemoveSessionsResponse : BaseResponse
    {

    }
}
