using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// One paid receipt in the reprint list, shown through the Text1 to Text5 lines that the model
    /// presenter reads.
    /// </summary>
    public class ReprintTicketListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        #region Constructor

        public ReprintTicketListDataViewModel()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            ReceiptNumber = string.Empty;
            // PaidDate is nullable but starts at the current time, so Text3 shows a date until a
            // real one is assigned.
            PaidDate = DateTime.Now;
            Company = string.Empty;
            TicketNumbers = new List<long>();
            AccountPayableLineItems = new List<AccountPayableLineItemInformation>();
            YardId = Guid.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            YardName = string.Empty;
            // PaymentMethod starts at its None member rather than at whichever method the enum
            // lists first.
            PaymentMethod = PaymentMethod.None;
            AmountPaid = 0M;
            CashRemainderPaid = 0M;
        }

        #endregion

        #region Properties

        public Guid Id { get; set; }
        public string ReceiptNumber { get; set; }
        public Guid CustomerId { get; set; }
        public DateTime? PaidDate { get; set; }
        public string Company { get; set; }
        public Guid TicketHeadId { get; set; }
        public Guid YardId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string YardName { get; set; }
        public PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        ///   Text 1 is the first line of the text for a type-1 ViewModel displayed over the data field
        ///   display by <see cref="CODE.Framework.Wpf.Layout.ModelPresenter" />.
        /// </summary>
        public override string Text1
        {
            get
            {
                // Only string.Empty counts as "no company" here; a null Company is returned as it
                // is and the person's name is not used.
                if (Company != string.Empty)
                    return Company;
                // An empty MiddleName still leaves two spaces between the first and last names.
                return FirstName + " " + MiddleName + " " + LastName;
            }
        }

        /// <summary>
        ///   Text 2 is the second line of the text for a type-1 ViewModel displayed over the data field
        ///   display by <see cref="CODE.Framework.Wpf.Layout.ModelPresenter" />.
        /// </summary>
        public override string Text2
        {
            get { return "Receipt #: " + ReceiptNumber; }
        }

        /// <summary>
        ///   Text 3 is the third line of the text for a type-1 ViewModel displayed over the data field
        ///   display by <see cref="CODE.Framework.Wpf.Layout.ModelPresenter" />.
        /// </summary>
        public override string Text3
        {
            // A null PaidDate gives an empty line, since Nullable.ToString returns an empty string
            // when there is no value.
            get { return PaidDate.ToString(); }
        }

        /// <summary>
        ///   Text 4 is the fourth line of the text for a type-1 ViewModel displayed over the data field
        ///   display by <see cref="CODE.Framework.Wpf.Layout.ModelPresenter" />.
        /// </summary>
        public override string Text4
        {
            get { return "Yard: " + YardName; }
        }

        /// <summary>
        ///   Text 5 is the fifth line of the text for a type-1 ViewModel displayed over the data field
        ///   display by <see cref="CODE.Framework.Wpf.Layout.ModelPresenter" />.
        /// </summary>
        public override string Text5
        {
            // The shown total is the paid amount plus the cash remainder, for example 120.50 plus
            // 0.50 shows as 121.00 in the standard currency format.
            get { return "Amount Paid: " + string.Format(Classes.SystemSettings.StandardCurrencyFormat, AmountPaid + CashRemainderPaid); }
        }


        /// <summary>
        ///   Gets or sets the lineitems.
        /// </summary>
        /// <value> The line items. </value>
        public List<AccountPayableLineItemInformation> AccountPayableLineItems { get; set; }


        /// <summary>
        ///   Gets or sets the amount paid.
        /// </summary>
        /// <value> The amount paid. </value>
        public decimal AmountPaid { get; set; }

        /// <summary>
        /// Gets or sets the ticket numbers.
        /// </summary>
        /// <value>
        /// The ticket numbers.
        /// </value>
        public List<long> TicketNumbers { get; set; }

        /// <summary>
        /// Gets or sets the cash remainder paid.
        /// </summary>
        /// <value>
        /// The cash remainder paid.
        /// </value>
        public decimal CashRemainderPaid { get; set; }

        #endregion
    }
}
