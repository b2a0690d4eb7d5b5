#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// Returns the image ids for the task. The list is not set by a constructor.
    /// </summary>
    public class GetWorkOrderTaskImageIdCollectionResponse : BaseResponse
    {
        /// <summary>
        ///     Gets or sets the work order task image id collection.
        /// </summary>
        /// <value>The collection.</value>
        [DataMember]
        public List<Guid> Collection { get; set; }
    }
}
