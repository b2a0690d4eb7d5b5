using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches button menus for a given set of ids.
    /// </summary>
    [DataContract]
    public class GetButtonMenuListByIdsRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetButtonMenuListByIdsRequest"/> class.
        /// </summary>
        public GetButtonMenuListByIdsRequest()
        {
            // Starts empty; with no ids added, nothing is asked for.
            Ids = new List<Guid>();
        }

        /// <summary>
        /// Ids of the button menus to load.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> Ids { get; set; }
    }

    /// <summary>
    /// Returns one entry for each button menu found.
    /// </summary>
    [DataContract]
    public class GetButtonMenuListByIdsResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetButtonMenuListByIdsResponse"/> class.
        /// </summary>
        public GetButtonMenuListByIdsResponse()
        {
            
            // An empty list, never null, when nothing is found.
            ButtonMenusListInformation = new List<ButtonMenuListInformation>();
        }

        /// <summary>
        /// The button menus that were loaded.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ButtonMenuListInformation> ButtonMenusListInformation { get; set; }
    }
}
