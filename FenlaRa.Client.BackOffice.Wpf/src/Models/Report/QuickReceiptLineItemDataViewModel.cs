using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// One ticket line on a quick receipt.
    /// </summary>
    public class QuickReceiptLineItemDataViewModel
    {
        #region Constructor

        public QuickReceiptLineItemDataViewModel()
        {
            TicketNumber = 0L;
            // TicketDate is nullable but starts at the current time; only an explicit null leaves
            // it empty.
            TicketDate = DateTime.Now;
            PaidAmount = 0M;
        }

        #endregion

        #region Properties

        public long TicketNumber { get; set; }
        public DateTime? TicketDate { get; set; }

        /// <summary>
        /// Gets or sets the paid amount.
        /// </summary>
        /// <value>
        /// The paid amount.
        /// </value>
        public decimal PaidAmount { get; set; }



        #endregion
    }
}
