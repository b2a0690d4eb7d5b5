/*
 * Returns the languages as a list of LanguageInformation, created empty so a result with no
 * languages is an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLanguagesResponse : BaseResponse
    {
        public GetLanguagesResponse()
        {
            Languages = new List<LanguageInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LanguageInformation> Languages { get; set; }
    }
}
