/*
 * Reply carrying one MenuInformation; the constructor creates an empty one, so Menu is not null on
 * a fresh instance.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetButtonMenuByYardResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetButtonMenuByYardResponse()
            : base()
        {
            Menu = new MenuInformation();
        }

        [DataMember(IsRequired = true)]
        public MenuInformation Menu { get; set; }
    }
}
