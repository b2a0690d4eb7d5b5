/*
 * Sends one search string, empty by default; the matching itself happens wherever the request is
 * handled.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class SearchUsersRequest : BaseRequest
    {
        public SearchUsersRequest()
        {
            this.SearchString = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public string SearchString { get; set; }
    }
}
