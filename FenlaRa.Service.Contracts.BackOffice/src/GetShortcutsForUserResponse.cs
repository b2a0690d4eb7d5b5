/*
 * Returns ShortcutListInformation entries, the same element type as GetShortcutsResponse.
 * Shortcuts starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutsForUserResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<ShortcutListInformation> Shortcuts
        {
            get;
            set;
        }

        public GetShortcutsForUserResponse()
        {
            this.Shortcuts = new List<ShortcutListInformation>();
        }
    }
}
