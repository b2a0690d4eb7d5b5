/*
 * Asks for one message by Id. The Id starts as Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid Id { get; set; }

        public GetMessageRequest()
        {
            this.Id = Guid.Empty;
        }
    }
}
