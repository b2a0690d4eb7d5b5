/*
 * Sends one LanguageInformation to be saved, created in the constructor so callers can set its
 * members directly.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveLanguageRequest : BaseRequest
    {
        public SaveLanguageRequest()
        {
            Language = new LanguageInformation();
        }

        [DataMember(IsRequired = true)]
        public LanguageInformation Language { get; set; }
    }
}
