#region

using System;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// Fetches one work order task image by its id.
    /// </summary>
    public class GetWorkOrderTaskImageRequest : BaseRequest
    {
        /// <summary>
        ///     Id value for the request
        /// </summary>
        public Guid Id { get; set; }
    }
}
