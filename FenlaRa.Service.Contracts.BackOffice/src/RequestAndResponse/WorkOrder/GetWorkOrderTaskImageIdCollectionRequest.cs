#region

using System;
using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// Identifies one task of a work order by both ids, to list that task's image ids.
    /// </summary>
    public class GetWorkOrderTaskImageIdCollectionRequest : BaseRequest
    {
        /// <summary>
        ///     Gets or sets the work order id.
        /// </summary>
        /// <value>The work order id.</value>
        [DataMember]
        public Guid WorkOrderId { get; set; }

        /// <summary>
        ///     Gets or sets the task id.
        /// </summary>
        /// <value>The task id.</value>
        [DataMember]
        public Guid TaskId { get; set; }
    }
}
