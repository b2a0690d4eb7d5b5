/*
 * Returns a shortcut as ShortcutEditInformation, the same type SaveShortcutAndPositionsRequest
 * sends. It starts as an empty object rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutAndPositionsResponse : BaseResponse
    {                      
        [DataMember( IsRequired = true )]
        public ShortcutEditInformation Shortcut
        {
            get;
            set;
        }

        public GetShortcutAndPositionsResponse()
        {
            this.Shortcut = new ShortcutEditInformation();
        }
    }
}
