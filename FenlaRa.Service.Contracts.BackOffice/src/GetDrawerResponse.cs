/*
 * Response wrapping a single DrawerInformation, created empty in the constructor so Drawer is
 * non-null on instances built in code.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDrawerResponse : BaseResponse
    {
        public GetDrawerResponse()
        {
            Drawer = new DrawerInformation();
        }

        [DataMember(IsRequired = true)]
        public DrawerInformation Drawer { get; set; }
    }
}
