using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Fetches checking accounts for a given set of ids.
    /// </summary>
    public class GetCheckingAccountListByIdsRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCheckingAccountListByIdsRequest"/> class.
        /// </summary>
        public GetCheckingAccountListByIdsRequest()
        {
            // Starts empty, so the caller must add the ids to look up.
            CheckingAccountIds = new List<Guid>();
        }

        /// <summary>
        /// Ids of the checking accounts to load.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> CheckingAccountIds { get; set; }
    }
    /// <summary>
    /// Returns the checking accounts found.
    /// </summary>
    public class GetCheckingAccountListByIdsResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCheckingAccountListByIdsResponse"/> class.
        /// </summary>
        public GetCheckingAccountListByIdsResponse()
        {
            
            // An empty list, never null, when none match.
            CheckingAccountsInformation = new List<CheckingAccountInformation>();
        }

        /// <summary>
        /// The checking accounts that were loaded.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CheckingAccountInformation> CheckingAccountsInformation { get; set; }
    }
}
