/*
 * Returns a close-out in three parts: the drawer, its cash drawer record and its payment
 * information.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCloseOutDrawerResponse : BaseResponse
    {
        /// <summary>
        /// All three parts start as new objects, so a response built in code can be filled member
        /// by member without null checks.
        /// </summary>
        public GetCloseOutDrawerResponse()
        {
            Drawer = new DrawerInformation();
            CashDrawer = new CashDrawerInformation();
            CashDrawerPayments = new CashDrawerPaymentInformation();
        }

        [DataMember(IsRequired = true)]
        public DrawerInformation Drawer { get; set; }

        [DataMember(IsRequired = true)]
        public CashDrawerInformation CashDrawer { get; set; }

        [DataMember(IsRequired = true)]
        public CashDrawerPaymentInformation CashDrawerPayments { get; set; }
    }
}
