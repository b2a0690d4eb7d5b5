/*
 * Sends a user name and a password for checking. Both start as empty strings rather than null, so
 * an unfilled request sends two empty values.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class IsUserValidRequest : BaseRequest
    {
        public IsUserValidRequest()
        {
            this.UserName = string.Empty;
            this.Password = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public string Password { get; set; }
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }
    }

}
