/*
 * Response carrying the dispatch email records found. The constructor creates the list empty, and
 * it is marked required for serialization.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchEmailListResponse : RequestAndResponse.BaseResponse
    {
        public GetDispatchEmailListResponse()
        {
            this.Emails = new List<DispatchEmailInformation>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<DispatchEmailInformation> Emails { get; set; }
    }
}
