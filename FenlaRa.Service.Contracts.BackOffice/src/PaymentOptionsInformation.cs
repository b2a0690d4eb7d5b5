using System.Runtime.Serialization;
using System;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// The data contract for Frontend.Logic.Contract.BackOffice.PaymentOptions
    /// </summary>
    [DataContract]
    public class PaymentOptionsInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public PaymentOptionsInformation()
        {
            // A fresh Guid is created here so that every new options record has its own key before
            // it is saved. A caller that loads an existing record must overwrite it.
            Id = Guid.NewGuid();

            // Guid.Empty marks the record as not yet tied to a yard. Because the member is
            // required, it is still sent over the wire with this value until a caller assigns a
            // real yard.
            YardId = Guid.Empty;

            // Zero selects the first value documented on CoinDispenserType.
            CoinDispenserType = 0;

            // Zero selects the first value documented on DefaultPayMethodType.
            DefaultPayMethodType = 0;

            // Zero matches neither documented level (1: Customer, 2: Ticket), so a caller has to
            // set this before ePayment uses it.
            PayBalanceType = 0;

            DisplayApBalance = false;

            DisplayDailyCashPayment = false;

            AllowWriteOff = false;

            // A zero rounding value together with direction 0 is the starting state for ticket
            // rounding. The direction value 0 is documented as round down.
            TicketRoundValue = decimal.Zero;

            TicketRoundDirection = 0;

            AllowCashPay = false;

            EnableCashAutoPay = false;

            EnableCashDrawer = false;

            // Cash rounding starts from the same zero value and round-down direction as ticket
            // rounding.
            CashRoundValue = decimal.Zero;

            CashRoundDirection = 0;

            AllowCheckPay = false;

            EnableCheckAutoPay = false;

            AllowCardPrepay = false;

            AllowEzCashPay = false;

            AllowInvoicePay = false;

            EnableEzCashAutoPay = false;

            EzCashMaxPayment = decimal.Zero;

            EnableCoinDispenser = false;

            // The EzCash login and password start as empty strings rather than null. They are sent
            // as plain members of this contract.
            EzCashSqlUser = string.Empty;

            EzCashSqlPass = string.Empty;

            // EzCash rounding starts with the same zero value and round-down direction as tickets
            // and cash.
            EzCashRoundValue = decimal.Zero;

            EzCashRoundDirection = 0;

            // The TUD address starts empty and the port starts at 0, which is not a usable
            // connection. Both have to be set before a connection is made.
            TudIpAddress = string.Empty;

            TudIpPort = 0;

            // LastUpdate comes from DateHelper.Now() rather than DateTime.Now. This keeps it on
            // the same clock as the other contracts that set it the same way.
            LastUpdate = DateHelper.Now();

            // The deductions are documented as percents, so a value of 5 would mean five percent
            // taken off. A value of zero deducts nothing.
            CashPaymentDeduction = decimal.Zero;

            EZCashPaymentDeduction = decimal.Zero;

            EnableCreditCardPayment = false;
        }

        ///<summary>
        /// The Id representing the PaymentOptionsHead of this object
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The Id of the Yard this PaymentOptions belongs to
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        ///<summary>
        /// The type of CoinDispenser used. 0: AcuPayer, 1: Manual
        ///</summary>
        [DataMember(IsRequired = true)]
        public int CoinDispenserType { get; set; }

        ///<summary>
        /// The type of Default Pay Method. 0: Mannual, 1: Auto
        ///</summary>
        [DataMember(IsRequired = true)]
        public int DefaultPayMethodType { get; set; }

        ///<summary>
        /// The Pay Balance Level used for paying scrap. 1: Customer, 2: Ticket. It is only used in ePayment
        ///</summary>
        [DataMember(IsRequired = true)]
        public int PayBalanceType { get; set; }

        ///<summary>
        /// Indicates whether the Balance Due should show ALL AP balance of the customer. This is only used by ePayment
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool DisplayApBalance { get; set; }

        ///<summary>
        /// Indicates whether the Cumulative Daily Totals section should be displayed on the ticket. This only applies for ePayment
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool DisplayDailyCashPayment { get; set; }

        ///<summary>
        /// Indicates whether the user has the Permission object
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool AllowWriteOff { get; set; }

        ///<summary>
        /// Indicates whether the user can pay using Invoices
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool AllowInvoicePay { get; set; }

        ///<summary>
        /// The rounded value for tickets
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal TicketRoundValue { get; set; }

        ///<summary>
        /// The round direction for tickets. 0: round down, 1: round up
        ///</summary>
        [DataMember(IsRequired = true)]
        public int TicketRoundDirection { get; set; }

        ///<summary>
        /// Indicates whether cash can be used to pay the ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool AllowCashPay { get; set; }

        ///<summary>
        /// Indicates whether the Cash Autopay is enabled. This only applies when AllowCashPay is equal to false
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool EnableCashAutoPay { get; set; }

        ///<summary>
        /// Indicates whether to use the Cash Drawer
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool EnableCashDrawer { get; set; }

        ///<summary>
        /// Indicates the rounded cash amount
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal CashRoundValue { get; set; }

        ///<summary>
        /// Indicates whether the rounded cash direction. 0: round down, 1: round up
        ///</summary>
        [DataMember(IsRequired = true)]
        public int CashRoundDirection { get; set; }

        ///<summary>
        /// Indicates whether the check can be used to pay the ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool AllowCheckPay { get; set; }

        ///<summary>
        /// Indicates whether the Check Autopay is enabled. This only applies when AllowCheckPay is equal to false
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool EnableCheckAutoPay { get; set; }

        ///<summary>
        /// Indicates whether the card prepayment is allowed
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool AllowCardPrepay { get; set; }

        ///<summary>
        /// Indicates whether the EzCash is enabled
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool AllowEzCashPay { get; set; }

        ///<summary>
        /// Indicates whether the EzCash autopay is enabled. This only applies when AllowEzCashPay is equal to false
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool EnableEzCashAutoPay { get; set; }

        ///<summary>
        /// The maximum EzCash payment amount for one ticket
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal EzCashMaxPayment { get; set; }

        ///<summary>
        /// Indicates whether the CoinDispenser is used
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool EnableCoinDispenser { get; set; }

        ///<summary>
        /// The Ezcash SQL user name
        ///</summary>
        [DataMember(IsRequired = true)]
        public string EzCashSqlUser { get; set; }

        ///<summary>
        /// The Ezcash SQL user password
        ///</summary>
        [DataMember(IsRequired = true)]
        public string EzCashSqlPass { get; set; }

        ///<summary>
        /// The rounded value for ez cash
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal EzCashRoundValue { get; set; }

        ///<summary>
        /// The rounded direction for ez cash. 0: round down, 1: round up
        ///</summary>
        [DataMember(IsRequired = true)]
        public int EzCashRoundDirection { get; set; }

        ///<summary>
        /// The ip address of the TUD connection
        ///</summary>
        [DataMember(IsRequired = true)]
        public string TudIpAddress { get; set; }

        ///<summary>
        /// The ip port of the TUD connection
        ///</summary>
        [DataMember(IsRequired = true)]
        public int TudIpPort { get; set; }

        ///<summary>
        /// The last update time
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        ///<summary>
        /// The percent of all cash payments to deduct from scrapper cash payments
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal CashPaymentDeduction { get; set; }

        ///<summary>
        /// The percent of all ezcash payments to deduct from scrapper ezcash payments
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal EZCashPaymentDeduction { get; set; }
        
        ///<summary>
        /// Indicates whether the credit card payment is allowed
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool EnableCreditCardPayment { get; set; }
    }
}
