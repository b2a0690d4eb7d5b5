using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches drawer list entries for a given set of ids.
    /// </summary>
    public class GetDrawerListByIdsRequest: BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDrawerListByIdsRequest"/> class.
        /// </summary>
        public GetDrawerListByIdsRequest()
        {
            // Starts empty; the caller adds the drawer ids.
            DrawerIds = new List<Guid>();
        }

        /// <summary>
        /// Ids of the drawers to load.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> DrawerIds { get; set; }
    }
    /// <summary>
    /// Returns the drawers found.
    /// </summary>
    public class GetDrawerListByIdsResponse: BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDrawerListByIdsResponse"/> class.
        /// </summary>
        public GetDrawerListByIdsResponse()
        {
            
            // An empty list, never null, when none match.
            DrawersInformation = new List<DrawerListInformation>();
        }

        /// <summary>
        /// The drawer list entries that were loaded.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DrawerListInformation> DrawersInformation { get; set; }
    }
}
