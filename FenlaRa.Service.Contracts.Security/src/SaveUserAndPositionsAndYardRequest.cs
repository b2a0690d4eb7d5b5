/*
 * Sends a full UserInformation with positions for saving. The user member is named UserInfo here,
 * while the Get responses name it User, so the two shapes do not match by member name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class SaveUserAndPositionsAndYardRequest : BaseRequest
    {
        public SaveUserAndPositionsAndYardRequest()
        {
            this.UserInfo = new UserInformation();
            this.Positions = new System.Collections.Generic.List<PositionInformation>();
        }
        [DataMember(IsRequired = true)]
        public UserInformation UserInfo { get; set; }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<PositionInformation> Positions { get; set; }
    }

}
