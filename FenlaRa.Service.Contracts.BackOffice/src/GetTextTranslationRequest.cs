/*
 * Requests text translations for one language, named by its Guid identifier.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTextTranslationRequest : BaseRequest
    {
        public GetTextTranslationRequest()
        {
            // Stays Guid.Empty until the caller sets it.
            LanguageId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid LanguageId { get; set; }
    }
}
