/*
 * Returns a user id. Guid.Empty is the default, so an unset response carries the empty id rather
 * than a real one.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class IsUserResponse : BaseResponse
    {
        public IsUserResponse()
        {
            this.UserId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }
       
    }
}
