namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    ///     View Model for Drawers
    /// </summary>
    public class AddRemoveCashDataViewModel
    {
        /// <summary>
        /// Defaults give each new record its own Id while drawer and transaction ids stay
        /// Guid.Empty until the caller assigns them.
        /// </summary>
        public AddRemoveCashDataViewModel()
        {
            Id = Guid.NewGuid();
            CashDrawerId = Guid.Empty;
            TransactionId = Guid.Empty;
            IsAdded = false;
            Amount = 0.00M;
            DrawerName = string.Empty;
            ReceiptNumber = 0;
            // None is the starting reason until a caller sets TranscationType.
            TranscationType = AddRemoveCashReason.None;
            // Date is local time, so DateDisplay shows the short date in the current culture.
            Date = DateTime.Now;
            Payee = string.Empty;
            CurrentUser = string.Empty;
            AddRemoveReasonUdlvId = null;

        }

        #region Properties
        /// <summary>
        /// Gets or sets the id of the Drawer Transaction.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the id of the cash drawer.
        /// </summary>
        public Guid CashDrawerId { get; set; }
        /// <summary>
        /// Gets or sets the id of the transaction.
        /// </summary>
        public Guid TransactionId { get; set; }
        /// <summary>
        /// Gets or sets the IsAdded
        /// </summary>
        public bool IsAdded { get; set; }
        /// <summary>
        /// Gets or sets the Amount.
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Gets or sets the Receipt Number.
        /// </summary>
        public long ReceiptNumber { get; set; }
        /// <summary>
        /// Gets or sets the drawer name.
        /// </summary>
        public string DrawerName { get; set; }
        /// <summary>
        /// Gets or sets the Transaction Date.
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Gets or sets the Transaction Type.
        /// </summary>
        public AddRemoveCashReason TranscationType { get; set; }
        /// <summary>
        /// Gets or sets the Payee
        /// </summary>
        public string Payee { get; set; }
        /// <summary>
        /// Gets or sets the CurrentUser
        /// </summary>
        public string CurrentUser { get; set; }
        /// <summary>
        /// Gets the string display of the date.
        /// </summary>
        public string DateDisplay => Date.ToShortDateString();

        /// <summary>
        /// Display text for the direction of the movement: IsAdded false, including the default,
        /// reads as "Remove".
        /// </summary>
        public string AddRemove
        {
            get
            {
                if (!IsAdded)
                {
                    return "Remove";
                }
                else
                {
                    return "Add";
                }
            }
        }

        /// <summary>
        /// Null means no reason value has been chosen.
        /// </summary>
        public Guid? AddRemoveReasonUdlvId { get; set; }
        #endregion
    }
}
