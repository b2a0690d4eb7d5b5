/*
 * Sends a list of ApplicationTextTranslationInformation to be saved, as one required member added
 * to BaseRequest.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTextTranslationListRequest : BaseRequest
    {
        public SaveTextTranslationListRequest()
        {
            // Starts empty, so callers can Add entries directly.
            TranslationList = new List<ApplicationTextTranslationInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ApplicationTextTranslationInformation> TranslationList { get; set; }
    }
}
