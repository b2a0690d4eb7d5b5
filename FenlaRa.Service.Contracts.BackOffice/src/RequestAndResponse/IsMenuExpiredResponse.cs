/*
 * Returns one flag that starts true, so a reply the service never fills in reports the menu as
 * expired.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class IsMenuExpiredResponse : BaseResponse
    {
        public IsMenuExpiredResponse()
        {
            IsMenuExpired = true;
        }

        [DataMember(IsRequired = true)]
        public bool IsMenuExpired { get; set; }
    }
}
