/*
 * Holds the data for reprinting a quick receipt: a header with customer, company, check and
 * receipt numbers and paid date, plus a list of line items, each with its own ticket number, date
 * and paid amount.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class QuickReceiptReprintDataViewModel
    {
        #region Constructor

        /// <summary>
        /// Each new instance gets a fresh Guid as Id, while CustomerId stays Guid.Empty. Strings
        /// start empty rather than null.
        /// </summary>
        public QuickReceiptReprintDataViewModel()
        {
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            ReceiptNumber = 0;
            CheckNumber = 0;
            Company = string.Empty;
            PayToCompany = string.Empty;
            PaidDate = DateTime.Now;
            CustomerNumber = string.Empty;
            // LineItems starts as an empty list, so callers can Add to it without a null check.
            LineItems = new List<QuickReceiptLineItemDataViewModel>();
        }

        #endregion

        #region Properties

        public Guid Id { get; set; }
        public string CustomerNumber { get; set; }
        public DateTime PaidDate { get; set; }
        public string PayToCompany { get; set; }
        public string Company { get; set; }
        public long CheckNumber { get; set; }
        public int ReceiptNumber { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the line items.
        /// </summary>
        /// <value>
        /// The line items.
        /// </value>
        public List<QuickReceiptLineItemDataViewModel> LineItems { get; set; }



        #endregion
    }
}
