/*
 * Same shape as the yard variant: a UserInfo member created with a random Id, and a position list
 * that starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class SaveUserAndPositionsRequest : BaseRequest
    {
        public SaveUserAndPositionsRequest()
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
