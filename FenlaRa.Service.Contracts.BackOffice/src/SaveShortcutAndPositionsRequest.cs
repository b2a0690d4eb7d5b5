/*
 * Sends a shortcut to save as ShortcutEditInformation, the same type
 * GetShortcutAndPositionsResponse returns. It starts as an empty object.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveShortcutAndPositionsRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public ShortcutEditInformation Shortcut
        {
            get;
            set;
        }

        public SaveShortcutAndPositionsRequest()
        {
            this.Shortcut = new ShortcutEditInformation();
        }
    }
}
