#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// A paged request for work orders, scoped to one yard.
    /// </summary>
    public class GetUserWorkOrderCollectionRequest : PaginatedRequest
    {
        /// <summary>
        ///     Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [DataMember]
        public System.Guid YardId
        {
            get;
            set;
        }
    }
}
