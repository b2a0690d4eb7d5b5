/*
 * Returns two lists side by side, one of LanguageInformation and one of
 * ApplicationTextTranslationInformation, as required members added to BaseResponse.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTextTranslationListResponse : BaseResponse
    {
        public GetTextTranslationListResponse()
        {
            // Both lists start empty, so a fresh response holds two empty collections rather than
            // null.
            LanguageList = new List<LanguageInformation>();
            TranslationList = new List<ApplicationTextTranslationInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LanguageInformation> LanguageList { get; set; }

        [DataMember(IsRequired = true)]
        public List<ApplicationTextTranslationInformation> TranslationList { get; set; }
    }
}
