/*
 * Display row for one payable ticket in a pay list. It holds ticket, payee and amount data and
 * turns them into the five caption strings Text1 to Text5. NotifyParent lets a row ask its owning
 * list view model, which can be either of two known types, to recompute its total.
 */
using System;
using System.Globalization;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class ApLineItemPayModel : ViewModelLite
    {

        public ApLineItemPayModel()
        {
            this.Id = Guid.NewGuid();
            this.TicketHeadId = Guid.Empty;
            this.TicketNumber = 0;
            this.PaymentMethod = PaymentMethod.Cash;
            this.PayAfterDate = default(DateTime?);
            this.AmountDue = 0;
            this.AmountDueInAssignedCurrency = 0;
            this.YardName = string.Empty;
            this.PayToCustomer = string.Empty;
            this.IsPayByCustomer = false;
            this.Parent = null;
            // DueDate starts at the current time, so Text3 shows today as the due date until the
            // date is changed or a pay-after date is set.
            this.DueDate = new DateTime?(DateTime.Now);
        }
        public object Parent { get; set; }

        public string PayToCustomer { get; set; }

        public string YardName { get; set; }

        public System.Guid Id { get; set; }

        public System.Guid PayToId { get; set; }

        public System.Guid TicketHeadId { get; set; }

        public long TicketNumber { get; set; }

        public PaymentMethod PaymentMethod { get; set; }

        public System.Nullable<System.DateTime> PayAfterDate { get; set; }

        private decimal _amountDueInAssingedCurrency;

        private decimal _amountDue;


        public decimal AmountDue
        {
            get { return this._amountDue; }
            set { this._amountDue = value;
                this.NotifyChanged("AmountDue");
            }
        }


        public decimal AmountDueInAssignedCurrency
        {
            get { return this._amountDueInAssingedCurrency; }
            set
            {
                this._amountDueInAssingedCurrency = value;
                this.NotifyChanged("AmountDueInAssignedCurrency");
            }
        }

        public string Text1
        {
            get
            {
                return "Ticket # " + this.TicketNumber.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Read once when the row is created. Text2 shows this text in place of the payment method
        /// while MailRequired is true.
        /// </summary>
        private readonly string _byMail = Helper.GetTextOptionsText(TextBindingName.AccountPayableCheckStatusUpsBill);


        public string Text2
        {
            get
            {
                return "Pay Method: " +  (MailRequired?_byMail:PaymentMethod.ToString()); 
            }
        }

        public string Text3
        {
            get
            {
                // A pay-after date takes precedence over the due date; with neither set, the
                // caption is empty.
                if (((!this.PayAfterDate.HasValue) && (DueDate != null && this.DueDate.HasValue)))
                     return "Due:" + DueDate.Value.ToShortDateString(); 
                if (this.PayAfterDate.HasValue)
                    return "Pay After: " + this.PayAfterDate.Value.ToShortDateString();
                return string.Empty;
            }
        }

        public string Text4
        {
            get
            {
                // Rows not marked pay-by-customer show the customer; all other rows show the yard.
                if (!this.IsPayByCustomer)
                {
                    return "Cust: " + this.PayToCustomer;
                }
                
                return "Yard: " + this.YardName;

            }
        }

        public string Text5
        {
            get
            {

                // A zero assigned-currency amount falls back to AmountDue with plain number
                // formatting, so 12.5 shows as "12.5". Otherwise the assigned amount uses the
                // current culture's currency format with two decimals.
                return "Amount: " +
                       (this.AmountDueInAssignedCurrency.Equals(0)
                           ? this.AmountDue.ToString()
                           : this.AmountDueInAssignedCurrency.ToString("C2"));

            }
        }

        public bool Approved { get; set; }

        private bool _mailRequired;

        public bool MailRequired
        {
            get
            {
                return this._mailRequired;
            }
            set
            {
                this._mailRequired = value;
                this.NotifyChanged("MailRequired");
                // Text2 depends on this flag, so it is announced too.
                this.NotifyChanged("Text2");
            }
        }

        public bool IsPayByCustomer { get; set; }


        public DateTime? DueDate { get; set; }

        public void NotifyParent()
        {
            try
            {
                // Only the two known parent types are updated, and any other or null Parent is
                // ignored. An exception thrown by UpdateTotal is caught and not passed on.
                if (this.Parent is TicketsByTicketNumberViewModel)
                {
                    (this.Parent as TicketsByTicketNumberViewModel).UpdateTotal();
                }
                if (this.Parent is TicketsByCustomerViewModel)
                {
                    (this.Parent as TicketsByCustomerViewModel).UpdateTotal();
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
