/*
 * Defines the payment kinds a transfer posts. Every class here except CheckPayment adds nothing to
 * PaymentBase and differs only by type. CheckPayment adds the check's number, optional date,
 * payee, account name and code, currency flag and total posted.
 */
using System;
using FenlaRa.GeneralLedger.Objects.BaseClasses;

namespace FenlaRa.GeneralLedger.Objects
{
    public class CashPayment : PaymentBase
    {
    }

    public class EzCashPayment : PaymentBase
    {
    }

    public class CreditCardPayment : PaymentBase
    {
    }

    public class WriteOffPayment : PaymentBase
    {
    }

    public class PaymentMethodDeduction : PaymentBase
    {
    }

    /// <summary>
    /// One check, drawn on the account GlAccountCode.
    /// </summary>
    public class CheckPayment : PaymentBase
    {
        public int CheckNumber { get; set; }

        public DateTime? CheckDate { get; set; }

        public string AccountName { get; set; }

        public string GlAccountCode { get; set; }

        public string PaidToTheOrderOf { get; set; }

        public bool IsPaidInDefaultCurrency { get; set; }

        public decimal TotalDollarOfChecksPosted { get; set; }
    }
}
