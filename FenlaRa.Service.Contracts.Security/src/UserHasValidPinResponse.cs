/*
 * Returns a user id and a user name; Guid.Empty and an empty string are the defaults when nothing
 * is filled in.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class UserHasValidPinResponse : BaseResponse
    {
        public UserHasValidPinResponse()
        {
            this.UserId = Guid.Empty;
            this.UserName = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }
 
    }

 
}
