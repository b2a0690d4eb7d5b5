/*
 * Sends search text for messages. The text starts as an empty string rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchMessagesRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public string SearchText { get; set; }

        public SearchMessagesRequest()
        {
            this.SearchText = string.Empty;
        }
    }
}
