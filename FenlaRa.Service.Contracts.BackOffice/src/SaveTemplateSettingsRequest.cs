/*
 * Request carrying one TemplateInformation to save, which the constructor creates empty so
 * TemplateToSave is non-null on a fresh request.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTemplateSettingsRequest : BaseRequest
    {
        public SaveTemplateSettingsRequest()
        {
            TemplateToSave = new TemplateInformation();
        }

        [DataMember(IsRequired = true)]
        public TemplateInformation TemplateToSave { get; set; }
    }
}
