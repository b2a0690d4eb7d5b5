/*
 * Plain data holder for a dashboard ticket-status entry. TicketInfo starts as an empty object,
 * VoidInformation as null and TicketCount as 100 until a caller sets them.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dashboard
{
    public class DashboardTicketStatusDataModel
    {
        public DashboardTicketStatusDataModel()
        {
            TicketInfo = new ShortTicketInformation();
            VoidInformation = null;
            TicketCount = 100;
        }

        public long TicketCount { get; set; }
        public ShortTicketInformation TicketInfo { get; set; }
        public VoidedItemsInformation VoidInformation { get; set; }
    }
}
