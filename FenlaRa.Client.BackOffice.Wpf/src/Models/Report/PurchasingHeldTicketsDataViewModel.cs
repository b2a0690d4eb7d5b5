/*
 * Holds one row of the purchasing held-tickets report, filled by mapping a service record in
 * PurchasingHeldTicketsReportModel.LoadData. The constructor sets every string to empty and every
 * weight to zero. Weights are doubles, while TicketNumber and DateCreated are kept as strings.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class PurchasingHeldTicketsDataViewModel
    {
        public PurchasingHeldTicketsDataViewModel()
        {
            Company = string.Empty;
            DateCreated = string.Empty;
            DeductWeight = 0;
            Description = string.Empty;
            FirstName = string.Empty;
            GrossWeight = 0;
            LastName = string.Empty;
            PrintDescription = string.Empty;
            TareWeight = 0;
            TicketNumber = string.Empty;
        }

        public string Company { get; set; }


        public string DateCreated { get; set; }


        public double DeductWeight { get; set; }


        public string Description { get; set; }


        public string FirstName { get; set; }


        public double GrossWeight { get; set; }

        public string LastName { get; set; }


        public string PrintDescription { get; set; }

        public double TareWeight { get; set; }


        public string TicketNumber { get; set; }
    }
}
