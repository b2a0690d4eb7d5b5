using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Dashboard Drawer Status Information
    /// </summary>
    [DataContract]
    public class DashboardDrawerStatusInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DashboardDrawerStatusInformation()
        {
            // All three parts start as real objects, not null, so the dashboard can read drawer,
            // cash drawer and payments without null checks.
            Drawer = new DrawerInformation();
            CashDrawerPayments = new CashDrawerPaymentInformation();
            CashDrawer = new CashDrawerInformation();
        } 

        /// <summary>
        /// Drawer
        /// </summary>
        [DataMember(IsRequired = true)]
        public DrawerInformation Drawer { get; set; }
        /// <summary>
        /// Cash drawer
        /// </summary>
        [DataMember(IsRequired = true)]
        public CashDrawerInformation CashDrawer { get; set; }
        /// <summary>
        /// Payments
        /// </summary>
        [DataMember(IsRequired = true)]
        public CashDrawerPaymentInformation CashDrawerPayments { get; set; }
    }
}
