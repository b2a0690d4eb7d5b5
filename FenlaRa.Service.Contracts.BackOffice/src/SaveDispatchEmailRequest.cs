/*
 * Sends one dispatch email to be saved; the constructor creates a DispatchEmailInformation so
 * Email never starts null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveDispatchEmailRequest : BaseRequest
    {
        public SaveDispatchEmailRequest()
        {
            this.Email = new DispatchEmailInformation();
        }

        [DataMember(IsRequired = true)]
        public DispatchEmailInformation Email { get; set; }
    }
}
