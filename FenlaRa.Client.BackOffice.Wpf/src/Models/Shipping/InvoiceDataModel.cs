/*
 * Holds one invoice for the back-office WPF client and lets the user change its paid flag directly
 * through the back-office service. The constructor seeds defaults and wires IsPaidCommand to
 * SaveIsPaid, using IsPaidEditable as the command's can-execute test. It also hooks Closing to
 * send a SaveInvoiceIsPaidRequest that carries only the processed session, for
 * SessionHelper.PostServiceClearSession to clear. SaveIsPaid clears IsPaidEditable before the
 * service call and sets it again afterwards. On failure it inverts IsPaid and shows the failure
 * text. Tax display divides stored amounts by CurrencyFactor, which starts at 1.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Threading;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class InvoiceDataModel : IdentifiableViewModel
    {
        /// <summary>
        /// Backing value for AdjustmentAmount; it may hold null, but the getter reports null as 0.
        /// </summary>
        private decimal? _adjustmentAmount;
        private bool _isPaid;
        /// <summary>
        /// Backing flag for the command's can-execute test; SaveIsPaid clears it around its service
        /// call.
        /// </summary>
        private bool _isPaidEditable;

        public InvoiceDataModel()
        {
            Id = Guid.NewGuid();
            // With a factor of 1, TotalTaxAmountDisplay shows tax amounts unchanged; a factor of 0
            // would make its division throw DivideByZeroException.
            CurrencyFactor = 1;
            CustomerId = Guid.Empty;
            ShipmentId = null;
            YardId = Guid.Empty;
            InvoiceNumber = 0;
            DateCreated = DateTime.Now;
            InvoiceDate = DateTime.Now;
            // The status is stored as the int value of the service's InvoiceStatus enum, starting
            // at Open.
            InvoiceStatus = (int) FenlaRa.Service.Contracts.BackOffice.InvoiceStatus.Open;
            Printed = false;
            AmountDue = 0;
            DueDate = null;
            VoidDate = null;
            VoidedByUserId = null;
            IsTransferred = false;
            MerchandiseAmount = 0;
            Taxes = new List<InvoiceTaxInformation>();

            InternalInvoiceNumber = string.Empty;

            CurrencyName = "";
            ConvertedAmountDue = 0;

            IsPaid = false;
            IsPaidEditable = true;
            // The can-execute lambda reads IsPaidEditable each time it is asked, so the command
            // reports disabled while SaveIsPaid is running.
            IsPaidCommand = new ViewActionLite(
                SaveIsPaid,
                o => IsPaidEditable,
                ""
            );

            // When the model closes, a request is built with no invoice id or paid value, and only
            // the session ids are passed on to clear the session.
            Closing += (sender, args) =>
            {
                var request = new SaveInvoiceIsPaidRequest
                {
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this)
                };

                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
            };
        }

        private void SaveIsPaid(object obj)
        {
            // Cleared first so the command's can-execute test reports false for as long as the
            // service call runs.
            IsPaidEditable = false;
            var request = new SaveInvoiceIsPaidRequest
            {
                InvoiceId = this.Id,
                IsPaid = this.IsPaid,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this),
                SkipSessionValidation = true
            };

            // SaveInvoiceIsPaid never returns null, so Success can be read without a check.
            var result = SaveInvoiceIsPaid(request);
            if (!result.Success)
            {
                // On failure IsPaid is inverted, so the flag no longer holds the value that was
                // just sent.
                IsPaid = !IsPaid;
                MessageBoxHelper.ShowError(result.FailureInformation, string.Empty, MessageBoxButtons.Ok, priority: DispatcherPriority.ApplicationIdle);
            }

            // Restored on both success and failure, so a failed save still leaves the command
            // usable.
            IsPaidEditable = true;
        }

        private static SaveInvoiceIsPaidResponse SaveInvoiceIsPaid(SaveInvoiceIsPaidRequest request)
        {
            // A null result, or a result of another type that the as-cast turns into null, is
            // replaced by PopulateNullResponse.
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInvoiceIsPaid(request)) as SaveInvoiceIsPaidResponse) ??
                   ServiceHelper.PopulateNullResponse<SaveInvoiceIsPaidResponse>();
        }

        public decimal? AdjustmentAmount
        {
            // Returns 0 instead of null, so readers never see null even though the setter accepts
            // it.
            get { return _adjustmentAmount ?? 0; }
            set
            {
                _adjustmentAmount = value;
                NotifyChanged("AdjustmentAmount");
            }
        }

        public DateTime? AdjustmentDate { get; set; }
        public string AdjustmentReason { get; set; }
        public decimal AmountDue { get; set; }
        public decimal ConvertedAmountDue { get; set; }
        public decimal CurrencyFactor { get; set; }
        public string CurrencyName { get; set; }
        public Guid CustomerId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DueDate { get; set; }
        public Guid Id { get; set; }
        public string InternalInvoiceNumber { get; set; }
        public DateTime InvoiceDate { get; set; }
        public long InvoiceNumber { get; set; }
        public int InvoiceStatus { get; set; }
        public bool IsPaid
        {
            get { return _isPaid; }
            set
            {
                // The equality guard means assigning the current value raises no change notice;
                // IsPaidEditable uses the same guard.
                if (_isPaid == value) return;
                _isPaid = value;
                NotifyChanged("IsPaid");
            }
        }

        public ViewActionLite IsPaidCommand { get; set; }

        public bool IsPaidEditable
        {
            get { return _isPaidEditable; }
            set
            {
                if (_isPaidEditable == value) return;
                _isPaidEditable = value;
                NotifyChanged("IsPaidEditable");
            }
        }

        public bool IsTransferred { get; set; }

        /// <summary>
        /// Picks the localized Yes or No text from TextOptions.TextList; First throws if the
        /// matching entry is absent.
        /// </summary>
        public string IsTransferredDisplay
        {
            get
            {
                if (!IsTransferred)
                    return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.No).Text;

                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yes).Text;
            }
        }

        public decimal MerchandiseAmount { get; set; }
        public bool Printed { get; set; }
        public Guid? ShipmentId { get; set; }
        public List<InvoiceTaxInformation> Taxes { get; set; }

        public decimal TotalTaxAmountDisplay
        {
            // Each tax amount is multiplied by 1/CurrencyFactor before summing, then rounded to 2
            // places away from zero; for example, taxes 3.00 and 1.01 with factor 2 give 1.50 +
            // 0.505 = 2.005, which shows as 2.01.
            get { return Math.Round(Taxes.Sum(t => t.TaxAmount * (1 / CurrencyFactor)), 2, MidpointRounding.AwayFromZero); }
        }

        public DateTime? TransferDate { get; set; }
        public DateTime? VoidDate { get; set; }
        public Guid? VoidedByUserId { get; set; }
        public VoidReasonDataModel VoidReason { get; set; }
        public Guid YardId { get; set; }
    }
}
