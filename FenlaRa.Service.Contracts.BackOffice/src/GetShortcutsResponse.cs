/*
 * Returns ShortcutListInformation entries in the same shape as GetShortcutsForUserResponse.
 * Shortcuts starts as an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutsResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<ShortcutListInformation> Shortcuts
        {
            get;
            set;
        }

        public GetShortcutsResponse()
        {
            this.Shortcuts = new List<ShortcutListInformation>();
        }
    }
}
