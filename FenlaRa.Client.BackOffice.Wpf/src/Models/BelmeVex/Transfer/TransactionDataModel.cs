/*
 * Groups one transaction's data with its ticket number, receipt number, paid date and error list
 * for a transfer.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    public class TransactionDataModel
    {
        /// <summary>
        /// Starts with empty strings, a new TransactionData and an empty error list, so readers
        /// need no null checks unless a caller assigns null.
        /// </summary>
        public TransactionDataModel()
        {
            HasErrors = false;
            TicketNumber = string.Empty;
            ReceiptNumber = string.Empty;
            PaidDate = string.Empty;
            TransactionData = new BelmeVexService.OhioDps.Classes.TransactionData();
            Errors = new ObservableCollection<string>();
        }

        public ICollection<string> Errors { get; set; }
        public bool HasErrors { get; set; }
        public string PaidDate { get; set; }
        public string ReceiptNumber { get; set; }
        public string TicketNumber { get; set; }
        public BelmeVexService.OhioDps.Classes.TransactionData TransactionData { get; set; }
    }
}
