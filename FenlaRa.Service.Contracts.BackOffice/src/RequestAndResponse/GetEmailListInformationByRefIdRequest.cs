/*
 * Asks for the email lists tied to one reference id, which is flagged IsRequired and starts as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetEmailListInformationByRefIdRequest : BaseRequest
    {
        public GetEmailListInformationByRefIdRequest()
        {
            RefId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }
    }
}
