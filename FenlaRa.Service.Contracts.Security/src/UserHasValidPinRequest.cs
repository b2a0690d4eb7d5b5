/*
 * Sends a single Password string for the pin check, starting as an empty string.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class UserHasValidPinRequest : BaseRequest
    {
        public UserHasValidPinRequest()
        {
            this.Password = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public string Password { get; set; }
      
    }

  
}
