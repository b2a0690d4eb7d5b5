/*
 * Request message naming one template by its Guid; the constructor leaves TemplateId at Guid.Empty
 * until a caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteTemplateRequest : BaseRequest
    {
        public DeleteTemplateRequest()
        {
            TemplateId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }
    }
}
