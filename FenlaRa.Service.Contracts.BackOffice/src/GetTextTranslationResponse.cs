/*
 * Returns translations as a list of ApplicationTextTranslationInformation, created empty so a
 * language with no translations yields an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTextTranslationResponse : BaseResponse
    {
        public GetTextTranslationResponse()
        {
            Translations = new List<ApplicationTextTranslationInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ApplicationTextTranslationInformation> Translations { get; set; }
    }
}
