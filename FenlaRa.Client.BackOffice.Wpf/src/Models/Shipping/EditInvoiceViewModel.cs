/*
 * Backs a WPF screen that loads one invoice from the back-office service, lets the user enter an
 * adjustment, recomputes the taxes and the new amount due, then saves, prints and closes. The
 * constructor starts an asynchronous load. Its completion maps the invoice onto this view model,
 * builds TaxList, and flags as overrides any taxes whose stored amount differs from the computed
 * one. The AdjustmentAmount setter and CalculateNewAmount share TaxList, MerchandiseAmount and the
 * adjustment: each change of the adjustment recomputes the non-override taxes and NewAmountDue.
 * Saving sends NewAmountDue as the amount due, prints on success and closes the view, and every
 * close posts a session clear.
 */
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    ///<summary>
    /// EditInvoiceViewModel MVVM view model class.
    ///</summary>
    public class EditInvoiceViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// Backing field for AdjustmentAmount; null counts as no adjustment in CalculateNewAmount
        /// and in the load's tax check.
        /// </summary>
        private decimal? _adjustmentAmount;
        private string _currencyName;
        /// <summary>
        /// Starts as an empty list rather than null, so the AdjustmentAmount setter and
        /// CalculateNewAmount can loop over it before the load completes; LoadInvoice appends to
        /// this same instance.
        /// </summary>
        private List<InvoiceTaxDataViewModel> _taxList = new List<InvoiceTaxDataViewModel>();
        private DateTime _invoiceDate;
        /// <summary>
        /// Stays Collapsed until the load finds at least one tax on the invoice.
        /// </summary>
        private Visibility _taxVisibility = Visibility.Collapsed;
        /// <summary>
        /// Backing field for AdjustmentDate; SaveImplementation falls back to the current time when
        /// it is null.
        /// </summary>
        private DateTime? _adjustmentDate;
        #region Constructor

        /// <summary>
        /// Takes the invoice id to load; the view model is usable by bindings at once, but invoice
        /// values only arrive when the asynchronous load completes.
        /// </summary>
        public EditInvoiceViewModel(Guid id)
            : base()
        {
            // Set before the load starts, so the date field shows the current time until the user
            // changes it.
            AdjustmentDate = DateTime.Now;
            // Returns without waiting; until the completion callback runs, every invoice property
            // keeps its default value and TaxList stays empty.
            LoadInvoice(id);
            // Button captions come from TextOptions.TextList; First throws
            // InvalidOperationException if no entry has the requested binding code.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, execute: (a, o) => Save()));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, execute: (a, o) => this.Cancel(null)));
            // Runs on every close, whether after a successful save or a cancel, so the server-side
            // session for this model is cleared either way.
            Closed += (sender, args) =>
            {
                // The request is built only to carry a processed session into the clear call; no
                // invoice data is filled in.
                var request = new SaveInvoiceRequest();
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
            };
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// ViewTitle property
        /// </summary>
        /// <value>The view title..</value>
        public string ViewTitle
        {
            get
            {
                // This and the caption properties below look up their text by a numeric binding
                // code on every get, with no caching; a missing code makes First throw.
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 354).Text;
            }
        }

        /// <summary>
        /// TaxesDisplay property
        /// </summary>
        /// <value>The taxes display.</value>
        public string TaxesDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 559).Text;
            }
        }

        /// <summary>
        /// AdjustmentCostDisplay property
        /// </summary>
        /// <value>The adjustment cost display.</value>
        public string AdjustmentCostDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 350).Text;
            }
        }

        /// <summary>
        /// AdjustmentDateDisplay property
        /// </summary>
        /// <value>The adjustment date display.</value>
        public string AdjustmentDateDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 351).Text;
            }
        }

        /// <summary>
        /// TransferDateDisplay property
        /// </summary>
        /// <value>The transfer date display.</value>
        public string TransferDateDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 352).Text;
            }
        }

        /// <summary>
        /// TransferredDisplay property
        /// </summary>
        /// <value>The transferred display.</value>
        public string TransferredDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 353).Text;
            }
        }

        /// <summary>
        /// InvoiceDateDisplay property
        /// </summary>
        /// <value>The invoice date display.</value>
        public string InvoiceDateDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 291).Text;
            }
        }

        /// <summary>
        /// WithTaxDisplay property
        /// </summary>
        /// <value>The with tax display.</value>
        public string WithTaxDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 561).Text;
            }
        }

        /// <summary>
        /// WithoutTaxDisplay property
        /// </summary>
        /// <value>The without tax display.</value>
        public string WithoutTaxDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 562).Text;
            }
        }

        /// <summary>
        /// InvoiceCostDisplay property
        /// </summary>
        /// <value>The invoice cost display.</value>
        public string InvoiceCostDisplay
        {
            get
            {
                // Joins two captions, giving the looked-up text followed by the WithTaxDisplay
                // caption in parentheses.
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 214).Text + " (" + WithTaxDisplay + ")";
            }
        }

        /// <summary>
        /// AdjustedInvoiceCostDisplay property
        /// </summary>
        /// <value>The adjusted invoice cost display.</value>
        public string AdjustedInvoiceCostDisplay
        {
            get
            {
                // Same pattern as InvoiceCostDisplay, pairing a different caption with the
                // with-tax caption.
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 560).Text + " (" + WithTaxDisplay + ")";
            }
        }

        /// <summary>
        /// InvoiceNumberDisplay property
        /// </summary>
        /// <value>The invoice number display.</value>
        public string InvoiceNumberDisplay
        {
            get
            {
                // Appends " #" to the looked-up caption.
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 260).Text + " #";
            }
        }

        /// <summary>
        /// InvoiceNumberLabel property
        /// </summary>
        /// <value>The invoice number label.</value>
        public string InvoiceNumberLabel
        {
            get
            {
                // Looks up by enum name through Helper instead of by numeric code.
                return Helper.GetTextOptionsText(TextBindingName.InvoiceNumberLabel);

            }
        }

        /// <summary>
        /// AdjustmentReasonDisplay property
        /// </summary>
        /// <value>The adjustment reason display.</value>
        public string AdjustmentReasonDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 364).Text;
            }
        }

        /// <summary>
        /// TaxDisplay property
        /// </summary>
        /// <value>The tax display.</value>
        public string TaxDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 557).Text;
            }
        }

        /// <summary>
        /// AmountDisplay property
        /// </summary>
        /// <value>The amount display.</value>
        public string AmountDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 555).Text;
            }
        }

        /// <summary>
        /// OverrideDisplay property
        /// </summary>
        /// <value>The override display.</value>
        public string OverrideDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 563).Text;
            }
        }

        /// <summary>
        /// ExtendedDisplay property
        /// </summary>
        /// <value>The extended display.</value>
        public string ExtendedDisplay
        {
            get
            {
                // Appends " $ (" plus the WithoutTaxDisplay caption and a closing parenthesis.
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 241).Text + " $ (" + WithoutTaxDisplay + ")";
            }
        }
        
        /// <summary>
        /// CurrencyNameLabel property
        /// </summary>
        /// <value>The currency name label.</value>
        public string CurrencyNameLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.CurrencyTypeLabel);

            }
        }
        
        /// <summary>
        /// DateCreatedLabel property
        /// </summary>
        /// <value>The date created label.</value>
        public string DateCreatedLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.DateCreated);

            }
        }

        /// <summary>
        /// TaxList property
        /// </summary>
        /// <value>The tax list.</value>
        public List<InvoiceTaxDataViewModel> TaxList
        {
            get { return _taxList; }
            set
            {
                // Replacing the whole list raises the notification; adding items to the existing
                // list, as LoadInvoice does, raises none by itself.
                _taxList = value;
                NotifyChanged("TaxList");
            }
        }

        /// <summary>
        /// TaxVisibility property
        /// </summary>
        /// <value>The tax visibility.</value>
        public Visibility TaxVisibility
        {
            get { return _taxVisibility; }
            set
            {
                // TaxVisibility has no other writer here than the load completion, which sets it
                // to Visible.
                _taxVisibility = value;
                NotifyChanged("TaxVisibility");
            }
        }
        ///<summary>
        ///Id property
        ///</summary>
        public Guid Id { get; set; }    

        ///<summary>
        ///CustomerId property
        ///</summary>
        public Guid CustomerId { get; set; }    

        ///<summary>
        /// YardId property
        ///</summary>
        public Guid YardId { get; set; }    

        ///<summary>
        /// InvoiceNumber property
        ///</summary>
        public long InvoiceNumber { get; set; }    

        ///<summary>
        /// InternalInvoiceNumber property
        ///</summary>
        public string InternalInvoiceNumber { get; set; }    

        ///<summary>
        /// DateCreated property
        ///</summary>
        public DateTime DateCreated { get; set; }    

        ///<summary>
        /// InvoiceStatus property
        ///</summary>
        public int InvoiceStatus { get; set; }    

        ///<summary>
        /// Printed property
        ///</summary>
        public bool Printed { get; set; }    

        ///<summary>
        /// AmountDue property
        ///</summary>
        public decimal AmountDue { get; set; }    

        ///<summary>
        /// AmountDueBeforeTax property
        ///</summary>
        public decimal AmountDueBeforeTax { get; set; }

        ///<summary>
        /// NewAmountDue property
        ///</summary>
        public decimal NewAmountDue { get; set; }    

        ///<summary>
        /// DueDate property
        ///</summary>
        public DateTime? DueDate { get; set; }    

        ///<summary>
        /// VoidDate property
        ///</summary>
        public DateTime? VoidDate { get; set; }    

        ///<summary>
        /// VoidedByUserId property
        ///</summary>
        public Guid? VoidedByUserId { get; set; }    

        ///<summary>
        /// IsTransferred property
        ///</summary>
        public bool IsTransferred { get; set; }    

        ///<summary>
        /// TransferDate property
        ///</summary>
        public DateTime? TransferDate { get; set; }

        ///<summary>
        /// InvoiceDate property
        ///</summary>
        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                // Setter raises the change notification so a bound date picker refreshes when the
                // value is set in code.
                _invoiceDate = value;
                NotifyChanged("InvoiceDate");
            }
        }

        ///<summary>
        /// AdjustmentAmount property
        ///</summary>
        public decimal? AdjustmentAmount
        {
            get { return _adjustmentAmount; }
            set
            {
                // Stored before any recalculation because CalculateNewAmount reads the value back
                // through this property's getter.
                _adjustmentAmount = value;
                // A null or zero adjustment recalculates from MerchandiseAmount alone and returns.
                if (!_adjustmentAmount.HasValue || _adjustmentAmount == decimal.Zero) { CalculateNewAmount(); return; }
                foreach (var taxInformation in TaxList.Where(tx => !tx.IsOverride))
                {
                    // Only non-override taxes are recalculated here, on AmountDue plus the
                    // adjustment with default banker's rounding. CalculateNewAmount, called next,
                    // then recomputes every non-override tax from MerchandiseAmount.
                    taxInformation.TaxAmount = Math.Round(taxInformation.TaxPercent / 100 * (AmountDue + _adjustmentAmount.Value), 2);
                }

                // Runs after the loop, so the tax amounts left in TaxList are the ones
                // CalculateNewAmount computes, and NewAmountDue is refreshed.
                CalculateNewAmount();
            }
        }

        /// <summary>
        /// AdjustmentDate property
        /// </summary>
        /// <value>The adjustment date.</value>
        public DateTime? AdjustmentDate
        {
            get { return _adjustmentDate; }
            set
            {
                // Notifies so a bound date control reflects the default set in the constructor.
                _adjustmentDate = value;
                NotifyChanged("AdjustmentDate");
            }
        }

        ///<summary>
        /// AdjustmentReason property
        ///</summary>
        public string AdjustmentReason { get; set; }    

        ///<summary>
        /// OldAmountDue property
        ///</summary>
        public decimal OldAmountDue { get; set; }    

        ///<summary>
        /// MerchandiseAmount property
        ///</summary>
        public decimal MerchandiseAmount { get; set; }    

        ///<summary>
        /// CurrencyId property
        ///</summary>
        public Guid CurrencyId { get; set; }    

        ///<summary>
        /// CurrencyFactor property
        ///</summary>
        public decimal CurrencyFactor { get; set; }    

        ///<summary>
        /// CurrencyName property
        ///</summary>
        public string CurrencyName
        {
            // Raises a notification on set, unlike most of the plain invoice properties, which
            // only change through Mapper.Map.
            get { return _currencyName; }
            set
            {
                _currencyName = value;
                NotifyChanged("CurrencyName");
            }
        }

        ///<summary>
        /// IsCancel property
        ///</summary>
        public bool IsCancel { get; set; }    
        #endregion
        #region Private Methods

        /// <summary>
        /// CalculateNewAmount method
        /// </summary>
        private void CalculateNewAmount()
        {
            // The pre-tax base is the merchandise amount plus the adjustment, with null counting
            // as zero: MerchandiseAmount 200 and AdjustmentAmount -50 give 150.
            var preTaxAmount = MerchandiseAmount + (AdjustmentAmount ?? 0);
            var newTaxAmount = 0m;
            // Every tax is summed, including overrides, so an override keeps its stored amount but
            // still counts toward the total.
            foreach (var taxInformation in TaxList)
            {
                // Non-override taxes take TaxPercent / 100 of the pre-tax base, rounded to two
                // places with midpoints away from zero, so a raw 2.345 becomes 2.35, not the
                // banker's 2.34.
                if (!taxInformation.IsOverride) taxInformation.TaxAmount = Math.Round(taxInformation.TaxPercent / 100 * preTaxAmount, 2, MidpointRounding.AwayFromZero);
                newTaxAmount += taxInformation.TaxAmount;
            }

            // NewAmountDue is the pre-tax base plus the summed taxes, for example 150 plus taxes
            // of 7.50 gives 157.50.
            NewAmountDue = preTaxAmount + newTaxAmount;
            // NewAmountDue is an auto-property, so the notification is raised here by hand.
            NotifyChanged("NewAmountDue");
        }

        private static GetInvoiceResponse GetInvoice(GetInvoiceRequest request)
        {
            // The service result is cast with "as", so a missing or differently typed response
            // becomes null.
            var serviceResponse = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInvoice(request), false) as GetInvoiceResponse;
            // A null result is replaced by a populated default response, so callers can read
            // Success and FailureInformation without a null check.
            if (serviceResponse == null) serviceResponse = ServiceHelper.PopulateNullResponse<GetInvoiceResponse>();
            return serviceResponse;
        }

        private void LoadInvoice(Guid invoiceId)
        {
            // The first delegate runs as the background work; the second receives its response as
            // the completion callback. This view model is passed as the owner of the operation.
            AsyncWorker.Execute(() =>
                                {
                                    var request = new GetInvoiceRequest{Id = invoiceId};
                                    // The session is processed with the invoice id before the
                                    // request is sent.
                                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, invoiceId, this);
                                    return GetInvoice(request);
                                },

                                (GetInvoiceResponse response) =>
                                {
                                     // Only a successful response changes the view model; a
                                     // failure leaves every property at its default.
                                     if (response.Success)
                                     {
                                         // Mapping comes before the tax loop because the
                                         // expected-tax check reads MerchandiseAmount and
                                         // AdjustmentAmount from the mapped invoice.
                                         Mapper.Map(response.Invoice, this);
                                         foreach (var taxInformation in response.Invoice.Taxes)
                                         {
                                             var taxData = taxInformation.ConvertToType<InvoiceTaxInformation, InvoiceTaxDataViewModel>();
                                             // Stored amounts are rounded the same way
                                             // CalculateNewAmount rounds, so a match is not missed
                                             // through extra decimal places.
                                             taxData.TaxAmount = Math.Round(taxData.TaxAmount, 2, MidpointRounding.AwayFromZero);
                                             var percent = taxData.TaxPercent / 100;
                                             var adjustment = AdjustmentAmount == null ? 0 : AdjustmentAmount.Value;
                                             // The expected amount uses the same base and rounding
                                             // as CalculateNewAmount, namely merchandise plus
                                             // adjustment.
                                             var calculatedTaxAmount = Math.Round((percent) * (MerchandiseAmount + adjustment), 2, MidpointRounding.AwayFromZero);
                                             // Any difference marks the tax as an override: a
                                             // stored 7.49 against a computed 7.50 is kept as 7.49
                                             // in all later recalculations.
                                             if (taxData.TaxAmount != calculatedTaxAmount)
                                             {
                                                 taxData.IsOverride = true;
                                             }

                                             // Items are appended to the existing list without a
                                             // TaxList notification.
                                             TaxList.Add(taxData);
                                         }

                                         // If the invoice has no taxes, the tax area stays
                                         // collapsed.
                                         if (TaxList.Any()) TaxVisibility = Visibility.Visible;
                                         // Recomputes every tax amount in the list, except
                                         // those just flagged as overrides, and sets NewAmountDue.
                                         CalculateNewAmount();

                                         // Mapper.Map writes auto-properties that raise no
                                         // notifications, so a change notification without a
                                         // property name is raised after loading.
                                         NotifyChanged();
                                     }
                                     else if (!response.SuppressMessage)
                                     {
                                         // SuppressMessage lets the service side stop the error
                                         // box; otherwise the failure text is shown and the view
                                         // stays open with empty values.
                                         MessageBoxHelper.ShowError(response.FailureInformation);
                                     }
                                 },
                                this);
        }

        /// <summary>
        /// The Save action's entry point; all work is done in SaveImplementation.
        /// </summary>
        private void Save()
        {
            SaveImplementation();
        }

        private static SaveInvoiceResponse SaveInvoice(SaveInvoiceRequest request)
        {
            // Same null-response handling as GetInvoice: a null or wrongly typed result becomes a
            // populated default response.
            var serviceResponse = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInvoice(request), false) as SaveInvoiceResponse;
            if (serviceResponse == null) serviceResponse = ServiceHelper.PopulateNullResponse<SaveInvoiceResponse>();
            return serviceResponse;
        }

        /// <summary>
        /// SaveImplementation method
        /// </summary>
        private void SaveImplementation()
        {
            // The session is processed against this invoice's Id, which Mapper.Map filled in
            // during the load.
            var request = new SaveInvoiceRequest {CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this)};
            // Copies this view model's values onto the request invoice; the next two lines then
            // overwrite the adjustment date and the amount due.
            Mapper.Map(this, request.Invoice);
            // A cleared date falls back to the current time, so a null adjustment date is never
            // sent.
            request.Invoice.AdjustmentDate = AdjustmentDate ?? DateTime.Now;
            // The recalculated total replaces the loaded AmountDue, so the saved amount includes
            // the adjustment and the recomputed taxes.
            request.Invoice.AmountDue = NewAmountDue;
            // Each tax row, override or not, is mapped into a fresh contract object, and the rows
            // are sent with the amounts CalculateNewAmount last left.
            foreach (var taxInformation in TaxList)
            {
                var tax = new InvoiceTaxInformation();
                Mapper.Map(taxInformation, tax);
                request.Invoice.Taxes.Add(tax);
            }
            AsyncWorker.Execute(() => SaveInvoice(request),
                             (SaveInvoiceResponse response) =>
                             {
                                 if (response.Success)
                                 {
                                     // Printing runs before the close, and PrintInvoice may return
                                     // early with only a message; the view closes either way.
                                     PrintInvoice(Id);
                                     Controller.CloseViewForModel(this);
                                 }
                                 else if (!response.SuppressMessage)
                                 {
                                     // On failure the view stays open so the user can retry or
                                     // cancel.
                                     MessageBoxHelper.ShowError(response.FailureInformation);
                                 }
                             },
                             this);
        
        }

        /// <summary>
        /// The print invoice.
        /// </summary>
        /// <param name="invoiceId">
        /// The invoice id.
        /// </param>
        private void PrintInvoice(Guid invoiceId)
        {
            // Without a configured sales invoice report id, a notice is shown and nothing prints.
            var reportId = ComputerSettings.SalesInvoiceReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 358).Text);
                return;
            }

            var printerName = ComputerSettings.SalesInvoicePrinter;
            // A null or empty printer name shows a different notice and stops before any report
            // call.
            if (printerName == null || string.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 361).Text);
                return;
            }

            // A copy count of 0 is sent as "1", and any other value is sent as its own string.
            var copies = ComputerSettings.SalesInvoicePrintCopies;

            var reportParameters = new List<ReportParameterViewModel>
                                   {
                                       new ReportParameterViewModel
                                       {
                                           // The invoice id is passed as a Guid filter parameter;
                                           // the printer name, copy count and yard memo follow as
                                           // text parameters.
                                           ParameterName = "InvoiceHeadId",
                                           GuidValue = invoiceId,
                                           IsFilter = true,
                                           ParameterType = ReportParameterControlTypes.Guid
                                       },
                                       new ReportParameterViewModel
                                       {
                                           ParameterName = "Printer",
                                           TextValue = printerName,
                                           Text1 = "invoice",
                                           ParameterType = ReportParameterControlTypes.Text
                                       },
                                       new ReportParameterViewModel
                                       {
                                           ParameterName = "NumberPrintCopies",
                                           TextValue = copies == 0 ? "1" : copies.ToString(),
                                           ParameterType = ReportParameterControlTypes.Text
                                       },
                                       new ReportParameterViewModel
                                       {
                                           ParameterName = "YardMemo",
                                           TextValue = YardOptions.YardMemo,
                                           ParameterType = ReportParameterControlTypes.Text
                                       }
                                   };

            // Prints the report by id with the four parameters built above.
            Helper.PrintReportById(reportId.Value, reportParameters, true);
        }

        public void SavePdfToJpegger(Guid reportId, List<ReportParameterViewModel> parameters)
        {
            // Does nothing unless the sales-invoice PDF capture setting is on.
            if (ComputerSettings.SalesInvoicePdfToJpegger)
            {
                // Saves the report as a PDF into the form PDF directory and, on completion, hands
                // the prepared capture details to SingleFileCapture.
                ReportHelper.SaveReportAsPdfWithCallBack<JpeggerInformation>(new SaveReportAsPdfRequest<JpeggerInformation>
                {
                    ReportId = reportId,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = string.Format("I{0}", InvoiceNumber),
                    OnComplete = SingleFileCapture,
                    OnCompleteParameter = new JpeggerInformation
                                          {
                                              Table = "",
                                              Camera_Name = ComputerSettings.CameraPdf,
                                              Ticket_Nbr = string.Format("I{0}", InvoiceNumber),
                                              Location = YardOptions.JpeggerLocationCode,
                                              Event_Code = "Sales_Invoice_Document"
                                          }
                });
            }
        }

        /// <summary>
        /// Completion callback for SavePdfToJpegger; it receives the capture details built there,
        /// whose ticket number is "I" plus the invoice number, so invoice 1042 gives "I1042".
        /// </summary>
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            // A false result from the capture call only shows a status notice; the save and print
            // flow has already finished and is not affected.
            if (!Jpegger.SingleFileCapture(jpeggerInformation))
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.JpeggerCaptureNotice));
            }
        }
        #endregion
    }
}
