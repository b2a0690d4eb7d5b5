/*
 * Holds one row of the held-ticket-by-date report, filled by mapping a service record in
 * GetHeldTicketByTicketDateReportModel.LoadData. The constructor sets every string to empty and
 * every number to zero, so a property the mapping does not fill holds a blank value rather than
 * null. TicketDate is kept as a string, in whatever form the mapped value has.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class HeldTicketByTicketDateDataModel
    {
        public HeldTicketByTicketDateDataModel()
        {
            YardNameHeader = string.Empty;
            YardName = string.Empty;
            TicketTitle = string.Empty;
            CustomerNameHeader = string.Empty;
            TicketNumber = 0;
            CustomerName = string.Empty;
            HoldDescription = string.Empty;
            ItemDescription = string.Empty;
            GrossWeight = 0;
            TicketDate = string.Empty;
        }

        public string CustomerName { get; set; }

        public string CustomerNameHeader { get; set; }

        public decimal GrossWeight { get; set; }

        public string HoldDescription { get; set; }

        public string ItemDescription { get; set; }

        public string TicketDate { get; set; }

        public long TicketNumber { get; set; }

        public string TicketTitle { get; set; }

        public string YardName { get; set; }

        public string YardNameHeader { get; set; }
    }
}
