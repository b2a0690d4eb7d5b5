/*
 * Prints scale and weight-only tickets from configured report templates, closes weight-only
 * tickets, and picks, adds or edits the ticket's seller and pay-to customer. Printing builds a
 * list of report parameters, prints it, and can also save a PDF whose completion callback hands a
 * JpeggerInformation to SingleFileCapture. Customer changes open a lookup or edit view through
 * Controller.Action with a ViewClosed sink, and the matching Closed handler checks for blocked or
 * pay-to-only customers. The handler may reopen the lookup with the chosen pay-to passed as the
 * sender. The final steps write customer and pay-to fields into the shared TicketInfo and save it
 * with UpdateTicket(GetTicketInformation()).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Each guard ends the method without printing: ticket printing turned off, a one-time skip
        /// for a pay ticket, no report template, or no printer name. The last two also show an
        /// error in the status bar.
        /// </summary>
        private void PrintScaleTicket(Guid ticketId, long ticketNumber, Guid customerId, bool printPrices)
        {
            if (!ComputerSettings.ScalePurchaseTicketIsPrint)
                return;

            // The _isPayTicket flag is cleared here, so only this one print is skipped and the
            // next call prints normally.
            if (_isPayTicket && ComputerSettings.ScalePurchaseTicketAllowSkipOnPayTicket)
            {
                _isPayTicket = false;
                return;
            }

            var reportId = ComputerSettings.ScalePurchaseTicketReportId;

            if (!reportId.HasValue)
            {
                StatusMessageHelper.Show("No ticket form template configured", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);

                return;
            }

            var printerName = ComputerSettings.ScalePurchaseTicketPrinter;
            // A null or empty printer name stops the print, because the name is passed to the
            // report as the Printer parameter.
            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                StatusMessageHelper.Show("Printer configuration for ticket is invalid", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);

                return;
            }

            // When user seals are off, the signature stays null, but the UserSeal parameter is
            // still added with that null image.
            byte[] signature = null;
            if (ComputerSettings.UseUserSeal)
                signature = Helper.LoadUserSeal();

            // TicketNumber and TicketHeadId are the only parameters marked IsFilter. The Printer
            // parameter is tagged with Text1 "scaleticket", and ArePricesIncluded carries the
            // caller's printPrices flag.
            List<ReportParameterViewModel> reportParameterViewModel = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel{ParameterName = "TicketNumber", TextValue = ticketNumber.ToString(), IsFilter = true, ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "TicketHeadId", GuidValue = ticketId, IsFilter = true, ParameterType = ReportParameterControlTypes.HiddenGuid},
                new ReportParameterViewModel{ParameterName = "Printer", TextValue = printerName, Text1 = "scaleticket", ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "MobileSignature", BoolValue = ComputerSettings.MobileSignatureEnabled, ParameterType = ReportParameterControlTypes.CheckBox},
                new ReportParameterViewModel{ParameterName = "Disclaimer", TextValue = FormDisclaimer, ParameterType = ReportParameterControlTypes.HiddenMemo},
                new ReportParameterViewModel{ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.ScalePurchaseTicketPrintCopies.ToString(), ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "UserSeal", ImageValue = signature, ParameterType = ReportParameterControlTypes.HiddenImage},
                new ReportParameterViewModel{ParameterName = "ArePricesIncluded", BoolValue = printPrices, ParameterType = ReportParameterControlTypes.CheckBox},
            };

            Helper.PrintReportById(reportId.Value, reportParameterViewModel);

            // CustomerScaleTicket gets the list returned by Clone() rather than the same list
            // instance, which is passed again below to the PDF request.
            var newReportParameterViewModel = reportParameterViewModel.Clone().ToList();
            var customerScaleTicket = new CustomerScaleTicket(customerId, newReportParameterViewModel);
            customerScaleTicket.PrintNext();

            if (ComputerSettings.ScalePurchaseTicketAllowPdf)
            {
                // Runs only when PDF saving is on. The PDF is keyed by the ticket number formatted
                // with the invariant culture, and once saving finishes, SingleFileCapture receives
                // the Jpegger data tagged with event code "Scale_Ticket".
                ReportHelper.SaveReportAsPdfWithCallBack(new SaveReportAsPdfRequest<JpeggerInformation>()
                {
                    ReportId = reportId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = reportParameterViewModel,
                    UniqueIdentifier = ticketNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCapture,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Ticket_Nbr = ticketNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Scale_Ticket"
                    }
                });
            }
        }

        /// <summary>
        /// Completion callback for both ticket PDF saves. When Jpegger.SingleFileCapture returns
        /// false, a configured error text is shown in the status bar; a true result shows nothing.
        /// </summary>
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            if (!Jpegger.SingleFileCapture(jpeggerInformation))
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MF622), CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);
            }
        }

        /// <summary>
        /// Follows the same steps as PrintScaleTicket, but it has no on/off setting and no
        /// pay-ticket skip. It sends fewer parameters (no mobile signature, disclaimer or price
        /// flag), makes no customer copy, and tags the PDF event as "Weight_Only_Ticket".
        /// </summary>
        private void PrintWeightOnlyTicket(Guid ticketId, long ticketNumber)
        {
            var reportId = ComputerSettings.WeightOnlyTicketReportId;

            if (!reportId.HasValue)
            {
                StatusMessageHelper.Show("No ticket form template configured", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);

                return;
            }

            var printerName = ComputerSettings.WeightOnlyTicketPrinter;
            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                StatusMessageHelper.Show("Printer configuration for ticket is invalid", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);

                return;
            }

            byte[] signature = null;
            if (ComputerSettings.UseUserSeal)
                signature = Helper.LoadUserSeal();

            List<ReportParameterViewModel> reportParameterViewModel = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel{ParameterName = "TicketNumber", TextValue = ticketNumber.ToString(), IsFilter = true, ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "TicketHeadId", GuidValue = ticketId, IsFilter = true, ParameterType = ReportParameterControlTypes.HiddenGuid},
                new ReportParameterViewModel{ParameterName = "Printer", TextValue = printerName, Text1 = "wgtonly", ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.WeightOnlyTicketPrintCopies.ToString(), ParameterType = ReportParameterControlTypes.HiddenTextBox},
                new ReportParameterViewModel{ParameterName = "UserSeal", ImageValue = signature, ParameterType = ReportParameterControlTypes.HiddenImage}
            };

            Helper.PrintReportById(reportId.Value, reportParameterViewModel);

            if (ComputerSettings.WeightOnlyTicketAllowPdf)
            {
                ReportHelper.SaveReportAsPdfWithCallBack(new SaveReportAsPdfRequest<JpeggerInformation>()
                {
                    ReportId = reportId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = reportParameterViewModel,
                    UniqueIdentifier = ticketNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCapture,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Ticket_Nbr = ticketNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Weight_Only_Ticket"
                    }
                });
            }
        }

        private void CloseWeightOnly()
        {
            // An empty LineItems collection blocks closing before any other check runs.
            if (!LineItems.Any())
            {
                StatusMessageHelper.Show("You must have at least 1 line item in order to close the ticket.", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);
                return;
            }

            if (ComputerSettings.IsTareWeightRequired)
            {
                // Only items in the Closed item status that have no tare weight block the close.
                // Items in any other status are ignored by this check.
                if (LineItems.Any(i => i.HasTareWeightBeenEntered == false && i.TicketItemStatus == (int)TicketItemStatus.Closed))
                {
                    MessageBoxHelper.ShowWarning("All items must have a tare weight entered.", "Tare Weight Required");
                    return;
                }
            }

            // With account payable items present, the ticket closes only on a Yes answer; No and
            // Cancel leave it open.
            if (AccountPyblExist)
            {
                MessageBoxHelper.ShowQuestion("All Account payable items will be voided, close anyway?", "Account payable items", MessageBoxButtons.YesNoCancel, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        // The header status is set just before CloseTicketImplementation in both
                        // branches, so it is already Closed when that call starts.
                        _closeTicketHeaderStatus = TicketHeaderStatus.Closed;
                        CloseTicketImplementation();
                    }
                });
            }
            else
            {
                _closeTicketHeaderStatus = TicketHeaderStatus.Closed;
                CloseTicketImplementation();
            }
        }

        /// <summary>
        /// Opens the seller lookup; the selection is handled in ChangeCustomerClosed when that view
        /// closes.
        /// </summary>
        private void ChangeCustomer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ChangeCustomerClosed;

            Controller.Action("Customer", "CustomerLookupVerifyIdImage", new { contactLookupType = ContactLookupType.Seller }, sinks);
        }

        private void ChangeCustomerClosed(object sender, ViewResultEventArgs args)
        {
            // The cast is non-null only when this handler was called through
            // AddCustomerFromPayTo's lambda, which passes the pay-to customer as the sender.
            CustomerListDataViewModel payToCust = sender as CustomerListDataViewModel;

            KeyboardHelper.GetInstance().CloseKeyBoard();
            var customer = args.ViewResult.Model as CustomerLookupViewModel;

            // A closed lookup with no selected customer leaves the ticket unchanged.
            if (customer?.SelectedCustomer == null)
                return;

            // A customer blocked from selling is not applied; the ticket is voided instead.
            if (customer.SelectedCustomer.IsBlockedFromSelling)
            {
                BlockedSaleReset();
                return;
            }

            // The pay-to-only prompt appears only on the first pass, when no pay-to has been
            // picked yet. Yes reopens the lookup with this customer as pay-to, and any other
            // answer applies the pay-to-only customer as the seller.
            if (payToCust == null && customer.SelectedCustomer.PayToOnly)
            {
                MessageBoxHelper.ShowQuestion("This customer is listed as Pay To Only. Would you like to select or add a different buy customer?", "Add Customer", result =>
                {
                    if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        AddCustomerFromPayTo(customer.SelectedCustomer, ChangeCustomerClosed);
                    }
                    else
                    {
                        ChangeCustomerImplementation(customer, payToCust);
                    }
                });
            }
            else
            {
                ChangeCustomerImplementation(customer, payToCust);
            }
        }

        private void ChangeCustomerImplementation(CustomerLookupViewModel customer, CustomerListDataViewModel payToCust)
        {
            // ReSharper disable once PossibleNullReferenceException
            bool customerIdWasChanged = TicketInfo.CustomerId != customer.SelectedCustomer.Id;

            SetCustomerImplementation(customer.SelectedCustomer, payToCust);

            // Blank company names fall back to first and last name, for example "Ann" and "Lee"
            // give "Ann Lee". When both names are empty the result is a single space.
            if (String.IsNullOrEmpty(TicketInfo.Company))
            {
                TicketInfo.Company = TicketInfo.FirstName + " " + TicketInfo.LastName;
            }
            if (String.IsNullOrEmpty(TicketInfo.PayToCompany))
            {
                TicketInfo.PayToCompany = TicketInfo.PayToFirstName + " " + TicketInfo.PayToLastName;
            }

            if (ComputerSettings.WarnNoDeliveryVehicle)
            {
                ShowVehicleInfoView(false);
            }

            CustomerRelatedProcessing(true);

            // The ID image is saved to Jpegger only for an open ticket, when the yard option is on
            // and both the identification camera and the PDF directory are set.
            if (TicketInfo.TicketStatus == TicketHeaderStatus.Open && YardOptions.JpeggerSaveIdImageOnTicketClose && !String.IsNullOrEmpty(ComputerSettings.IdentificationCamera) && !String.IsNullOrEmpty(ComputerSettings.FormPdfDirectory))
            {
                SaveIdToJPegger();
            }

            // Each line item is passed through OverridePrice after the new customer's fields are
            // in TicketInfo.
            foreach (var lineItem in LineItems)
            {
                OverridePrice(false, lineItem);
            }

            // The ticket is saved with the new customer before the do-not-buy check runs.
            var ticketInfo = GetTicketInformation();
            UpdateTicket(ticketInfo);

            // Reselecting the customer already on the ticket skips DoNotBuySearch.
            if (customerIdWasChanged)
            {
                DoNotBuySearch(customer.SelectedCustomer);
            }
        }

        /// <summary>
        /// Opens the edit modal for the ticket's current customer; EditCustomerClosed handles the
        /// result.
        /// </summary>
        private void EditCustomer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditCustomerClosed;

            Controller.Action("Customer", "EditModal", new { id = TicketInfo.CustomerId }, sinks);
        }

        private void EditCustomerClosed(object sender, ViewResultEventArgs args)
        {
            CustomerEditViewModel customer = args.ViewResult.Model as CustomerEditViewModel;

            if (customer == null)
                return;

            // The edited model is converted to the list type that SetCustomerImplementation takes.
            // No pay-to is passed, so the customer's own pay-to fields are used unless the
            // keep-pay-to question below applies.
            CustomerListDataViewModel editViewModel = customer.ConvertToType<CustomerEditViewModel, CustomerListDataViewModel>();
            SetCustomerImplementation(editViewModel);

            var ticketInfo = GetTicketInformation();
            UpdateTicket(ticketInfo);

            // Unlike a customer change, the do-not-buy check runs after every edit, even though
            // the customer id stays the same.
            DoNotBuySearch(editViewModel);
        }

        private void SetCustomerImplementation(CustomerListDataViewModel customer, CustomerListDataViewModel payToCust = null)
        {
            var doNotChangePayTo = false;
            // The ticket currency is switched to the new customer's currency before any other
            // ticket field changes.
            TicketCurrencyHandler.SetCurrencyById(customer.CurrencyId);

            // The question is asked only when the ticket already has a customer and
            // ChangePaytoWithCust is off. Setting doNotChangePayTo keeps the code below from
            // overwriting the pay-to fields.
            if (TicketInfo.CustomerId != Guid.Empty && !ComputerSettings.ChangePaytoWithCust)
            {
                // The pay-to is replaced only once the user answers, and the ticket is saved again
                // with the new pay-to.
                doNotChangePayTo = true;
                // The current pay-to is named by its company, or by first and last name when the
                // company is blank after trimming.
                MessageBoxHelper.ShowQuestion($"Do you want to keep the current pay to customer, {(TicketInfo.PayToCompany.Trim() == String.Empty ? TicketInfo.PayToFirstName + " " + TicketInfo.PayToLastName : TicketInfo.PayToCompany)}, for this ticket?", "Change Pay To Customer", r =>
                {
                    if (r.ModelMessageBox.Result != MessageBoxResults.Yes)
                    {
                        SetPayToImplementation(customer, payToCust);
                        if (String.IsNullOrEmpty(TicketInfo.PayToCompany))
                        {
                            TicketInfo.PayToCompany = TicketInfo.PayToFirstName + " " + TicketInfo.PayToLastName;
                        }
                        UpdateTicket(GetTicketInformation());
                    }
                });
            }

            TicketInfo.CustomerId = customer.Id;
            // Company comes from GetCustomerName using first name, last name and company, while
            // FirstName and LastName are also stored separately below.
            TicketInfo.Company = Helper.GetCustomerName(new BasicCustomerInformation
            {
                FirstName = customer.FirstName,
                LastName = customer.LastName,
                Company = customer.Company
            });
            TicketInfo.FirstName = customer.FirstName;
            TicketInfo.LastName = customer.LastName;
            TicketInfo.CustomerNumber = customer.CustomerNumber;

            if (!doNotChangePayTo)
            {
                SetPayToImplementation(customer, payToCust);
            }

            // AwardBalance, InitialCustomerAwardBalance and TicketRewardTotal all start from the
            // customer's award balance.
            TicketInfo.AwardBalance = customer.AwardBalance;
            TicketInfo.AwardLevel = customer.AwardLevel;
            TicketInfo.InitialCustomerAwardBalance = customer.AwardBalance;
            TicketInfo.TicketRewardTotal = customer.AwardBalance;
            TicketInfo.IdNumber = customer.IdNumber;
            TicketInfo.IdState = customer.IdState;
            TicketInfo.PrintPrices = customer.ShowPriceOnTicket;
            TicketInfo.RestrictItemsToPriceList = customer.RestrictItemsToPriceList;

            // UpdatePackCustomer is called after all customer fields on TicketInfo are set.
            UpdatePackCustomer();
        }

        /// <summary>
        /// An explicitly chosen pay-to customer wins; otherwise the customer's own pay-to fields
        /// are used. With no explicit pay-to, PayToNumber comes from the customer's own
        /// CustomerNumber. For example, if customer 1001 has PayToId P and payToCust is null, the
        /// ticket gets PayToId P and PayToNumber 1001.
        /// </summary>
        private void SetPayToImplementation(CustomerListDataViewModel customer, CustomerListDataViewModel payToCust)
        {
            TicketInfo.PayToId = payToCust == null ? customer.PayToId : payToCust.Id;
            TicketInfo.PayToCompany = payToCust == null ? customer.PayToCompany : payToCust.Company;
            TicketInfo.PayToFirstName = payToCust == null ? customer.PayToFirstName : payToCust.FirstName;
            TicketInfo.PayToLastName = payToCust == null ? customer.PayToLastName : payToCust.LastName;
            TicketInfo.PayToNumber = payToCust == null ? customer.CustomerNumber : payToCust.CustomerNumber;
        }

        /// <summary>
        /// Shows the blocked warning, then voids the current ticket through VoidTicketHandler.
        /// </summary>
        private void BlockedSaleReset()
        {
            MessageBoxHelper.Show("This customer is currently blocked from selling.", "", icon: MessageBoxImages.Warning);
            VoidTicketHandler();
        }

        /// <summary>
        /// Reopens the seller lookup, passing payTo.Id as doNotgetFocus. The lambda sends payTo as
        /// the sender to closeAction, so the Closed handler sees a non-null pay-to and does not ask
        /// the pay-to-only question again.
        /// </summary>
        private void AddCustomerFromPayTo(CustomerListDataViewModel payTo, Action<object, ViewResultEventArgs> closeAction)
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (a, e) => { closeAction(payTo, e); };

            Controller.Action("Customer", "CustomerLookupVerifyIdImage", new { contactLookupType = ContactLookupType.Seller, doNotgetFocus = payTo.Id}, sinks);
        }

        /// <summary>
        /// Opens the seller lookup for a new customer; the result goes to AddCustomerClosed.
        /// </summary>
        private void AddCustomer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += AddCustomerClosed;

            Controller.Action("Customer", "CustomerLookupVerifyIdImage", new { contactLookupType = ContactLookupType.Seller }, sinks);
        }

        private void AddCustomerClosed(object sender, ViewResultEventArgs args)
        {
            CustomerListDataViewModel payToCust = sender as CustomerListDataViewModel;

            KeyboardHelper.GetInstance().CloseKeyBoard();
            var customer = args.ViewResult.Model as CustomerLookupViewModel;

            // Unlike ChangeCustomerClosed, this handler also stops on a lookup the user cancelled.
            if (customer == null || customer.IsCancel || customer.SelectedCustomer == null)
            {
                return;
            }

            // Without a buy menu id, an error is shown, this buy view is closed and the settings
            // editor opens for this computer's settings record.
            if (ComputerSettings.BuyMenuId == null)
            {
                StatusMessageHelper.Show("Please set a Buy Menu Id for this Profile.", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error);
                Controller.CloseViewForModel(this);
                Controller.Action("LocalComputerSettings", "Edit", new {id = ComputerSettings.Id});
            }

            // A blocked customer voids the ticket; otherwise the same pay-to-only check as
            // ChangeCustomerClosed runs, ending in AddCustomerImplementation.
            if (customer.SelectedCustomer.IsBlockedFromSelling)
            {
                BlockedSaleReset();
            }
            else
            {
                if (payToCust == null && customer.SelectedCustomer.PayToOnly)
                {
                    MessageBoxHelper.ShowQuestion("This customer is listed as Pay To Only. Would you like to select or add a different buy customer?", "Add Customer", r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            AddCustomerFromPayTo(customer.SelectedCustomer, AddCustomerClosed);
                        }
                        else
                        {
                            AddCustomerImplementation(customer, payToCust);
                        }
                    });
                }
                else
                {
                    AddCustomerImplementation(customer, payToCust);
                }
            }
        }
    }
}
