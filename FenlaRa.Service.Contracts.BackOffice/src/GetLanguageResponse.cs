/*
 * Returns one LanguageInformation, created in the constructor so a fresh response holds an
 * instance rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLanguageResponse : BaseResponse
    {
        public GetLanguageResponse()
        {
            Language = new LanguageInformation();
        }

        [DataMember(IsRequired = true)]
        public LanguageInformation Language { get; set; }
    }
}
