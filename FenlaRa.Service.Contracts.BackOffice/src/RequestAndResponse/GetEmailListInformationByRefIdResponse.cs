/*
 * Returns the email list records for the requested reference id. The constructor creates an empty
 * list, so a reply with no matches still carries a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetEmailListInformationByRefIdResponse : BaseResponse
    {
        public GetEmailListInformationByRefIdResponse()
        {
            EmailListInformations = new List<EmailListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<EmailListInformation> EmailListInformations { get; set; }
    }
}
