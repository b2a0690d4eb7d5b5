/*
 * Returns a user with a position list. The default User from the UserInformation constructor has a
 * fresh random Id and empty strings, so an unfilled response still looks like a user record.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUserAndPositionsAndYardResponse : BaseResponse
    {
        public GetUserAndPositionsAndYardResponse()
        {
            this.User = new UserInformation();
            this.Positions = new System.Collections.Generic.List<PositionInformation>();
        }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<PositionInformation> Positions { get; set; }
        [DataMember(IsRequired = true)]
        public UserInformation User { get; set; }
    }

}
