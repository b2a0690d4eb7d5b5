/*
 * Request for a list of button menus, shaped by a MenuType and a LoadAll flag.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetButtonMenuListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetButtonMenuListRequest()
            : base()
        {
            LoadAll = false;
            // An unchanged request asks for the Commodity menu type with LoadAll false.
            MenuType = FenlaRa.Service.Contracts.BackOffice.MenuType.Commodity;
        }

        [DataMember(IsRequired = true)]
        public bool LoadAll { get; set; }

        [DataMember(IsRequired = true)]
        public MenuType MenuType { get; set; }
    }
}
