/*
 * Holds one customer's batch payment: the line item ids to pay, the total, a rounding amount and
 * the cash remainder paid. Each property setter stores the value and then calls NotifyChanged,
 * inherited from ViewModelLite, with that property's name.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PaymentBatchModel : ViewModelLite
    {
        private Guid _customerId;
        public Guid CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; NotifyChanged("CustomerId"); }
        }

        private List<Guid> _apLineItemsToPay;
        public List<Guid> ApLineItemsToPay
        {
            get { return _apLineItemsToPay; }
            // Only assigning a new list calls NotifyChanged; adding or removing ids in the current
            // list does not.
            set { _apLineItemsToPay = value; NotifyChanged("ApLineItemsToPay"); }
        }

        private decimal _totalAmount;
        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set { _totalAmount = value; NotifyChanged("TotalAmount"); }
        }

        private decimal _roundAmount;
        public decimal RoundAmount
        {
            get { return _roundAmount; }
            set { _roundAmount = value; NotifyChanged("RoundAmount"); }
        }

        private decimal _cashRemainderPaid;
        public decimal CashRemainderPaid
        {
            get { return _cashRemainderPaid; }
            set { _cashRemainderPaid = value; NotifyChanged("CashRemainderPaid"); }
        }


        /// <summary>
        /// Each default goes through its setter, so every property raises a change notice. Starting
        /// with an empty list lets callers add ids without a null check.
        /// </summary>
        public PaymentBatchModel()
        {
            CustomerId = Guid.Empty;
            ApLineItemsToPay = new List<Guid>();
            TotalAmount = decimal.Zero;
            RoundAmount = decimal.Zero;
            CashRemainderPaid = decimal.Zero;
        }
    }
}
