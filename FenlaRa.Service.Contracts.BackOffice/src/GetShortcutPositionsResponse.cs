/*
 * Returns shortcut positions as ShortcutPositionInformation entries in a list that starts empty,
 * so an unfilled response holds no positions rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutPositionsResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<ShortcutPositionInformation> Positions
        {
            get;
            set;
        }

        public GetShortcutPositionsResponse()
        {
            this.Positions = new List<ShortcutPositionInformation>();
        }
    }
}
