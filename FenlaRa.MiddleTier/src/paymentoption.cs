/*
 * Holds one yard's payment settings: which pay methods are allowed, which auto-pay, drawer and
 * coin dispenser features are on, and how ticket, cash and EzCash amounts are rounded or reduced.
 * Every setting is a plain property with no checks, so any range or combination rule is left to
 * the code that reads these values.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class PaymentOption
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public bool DisplayApBalance { get; set; }
        public bool DisplayDailyCashPayment { get; set; }
        public bool AllowWriteOff { get; set; }
        /// <summary>
        /// Paired with TicketRoundDirection. The same value-plus-direction pair repeats for cash
        /// and for EzCash, and this class neither links nor validates the two halves of any pair.
        /// </summary>
        public decimal TicketRoundValue { get; set; }
        public int TicketRoundDirection { get; set; }
        public bool AllowCashPay { get; set; }
        public bool EnableCashAutoPay { get; set; }
        public bool EnableCashDrawer { get; set; }
        public decimal CashRoundValue { get; set; }
        public int CashRoundDirection { get; set; }
        public bool AllowCheckPay { get; set; }
        public bool EnableCheckAutoPay { get; set; }
        public bool AllowCardPrepay { get; set; }
        public bool AllowEzCashPay { get; set; }
        public bool EnableEzCashAutoPay { get; set; }
        public decimal EzCashMaxPayment { get; set; }
        public bool EnableCoinDispenser { get; set; }
        public string EzCashSqlUser { get; set; }
        public string EzCashSqlPass { get; set; }
        public decimal EzCashRoundValue { get; set; }
        public int EzCashRoundDirection { get; set; }
        public System.DateTime LastUpdate { get; set; }
        public int PayBalanceType { get; set; }
        public int CoinDispenserType { get; set; }
        public int DefaultPayMethodType { get; set; }
        public bool AllowInvoicePay { get; set; }
        public bool AllowPrepaidCardPay { get; set; }
        /// <summary>
        /// The address and the port are stored separately. TudIpPort is a plain int with no range
        /// check here.
        /// </summary>
        public string TudIpAddress { get; set; }
        public int TudIpPort { get; set; }
        public decimal CashPaymentDeduction { get; set; }
        public decimal EZCashPaymentDeduction { get; set; }
        public bool EnableCreditCardPayment { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
}
