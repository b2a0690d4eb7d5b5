/*
 * Request sending one MenuInformation to save, the same type the button menu replies return; Menu
 * starts as an empty instance.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveButtonMenuRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public SaveButtonMenuRequest()
            : base()
        {
            Menu = new MenuInformation();
        }

        [DataMember(IsRequired = true)]
        public MenuInformation Menu { get; set; }
    }
}
