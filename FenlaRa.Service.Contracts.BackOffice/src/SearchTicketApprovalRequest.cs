/*
 * Request for searching approval lists by text, with a flag for including inactive ones. Both are
 * required, starting as an empty string and false.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchTicketApprovalRequest : RequestAndResponse.BaseRequest
    {
        public SearchTicketApprovalRequest()
        {
            this.SearchText = string.Empty;
            this.IncludeInactive = false;
        }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
    }
}
