/*
 * Handles the closing stage of a buy ticket: checking a customer's other held tickets before
 * customer processing continues, applying freight-ticket close rules, closing and saving the
 * ticket, and printing the yard ticket. Each service call goes through a static wrapper that
 * substitutes a populated failure response when the service returns nothing usable, and
 * AsyncWorker runs these calls in the background and hands the response to a callback.
 * CloseTicketImplementation queues the government-report validation log save, sets the closing
 * status, adds a currency conversion log entry when no close date exists, and then passes the
 * gathered ticket information and _closeCallBack to UpdateTicket. PrintYardTicket stops early when
 * yard ticket printing is off or its template or printer is not configured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy {
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl {
        /// <summary>
        /// Checks for other held tickets
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>CheckCustomerHeldTicketsResponse.</returns>
        private static CheckCustomerHeldTicketsResponse CheckCustomerHeldTickets(CheckCustomerHeldTicketsRequest request) {
            // The as cast gives null when the service returns null or another type. The coalesce
            // then returns a PopulateNullResponse result, so callers can read Success without a
            // null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.CheckCustomerHeldTickets(request)) as CheckCustomerHeldTicketsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<CheckCustomerHeldTicketsResponse>();
        }
        /// <summary>
        /// Every outcome of the held-ticket check leads to the optional vehicle prompt and then
        /// CustomerRelatedProcessing(false). This happens directly, or through the Continue button
        /// when held tickets exist. Choosing View Existing opens the held list and does not
        /// continue here.
        /// </summary>
        private void CheckHeldTicketsByCustomer(Guid custId) {
            try {
                AsyncWorker.Execute(
                    () => CheckCustomerHeldTickets(new CheckCustomerHeldTicketsRequest { CustomerId = custId, YardId = YardOptions.YardId }),
                    response => {
                        if (response.Success) {
                            // A count of zero skips the question and continues at once. A count of
                            // 3 shows "There are 3 held tickets for this customer. Would you like
                            // to:" with the two buttons.
                            if (response.TicketCount > 0) {
                                var buttons = new List<IViewAction>();
                                buttons.Add(new MessageBoxViewAction("View Existing", false, (action, o) => {
                                    if ((action as MessageBoxViewAction) != null) {
                                        var eventSinks = new ViewResultEventSinks();
                                        eventSinks.ViewClosed += ViewTicketClosed;
                                        // Opens this customer's ticket list filtered to Hold
                                        // status. ViewTicketClosed receives the event when that
                                        // view closes.
                                        Controller.Action("Buy", "TicketListCustomerHeld", new { Id = custId, Status = TicketHeaderStatus.Hold }, eventSinks);
                                    }
                                }));
                                buttons.Add(new MessageBoxViewAction("Continue", false, (action, o) => {
                                    if ((action as MessageBoxViewAction) != null) {
                                        // When the computer is set to warn about a missing
                                        // delivery vehicle, the vehicle view is shown before
                                        // customer processing runs.
                                        if (ComputerSettings.WarnNoDeliveryVehicle) {
                                            ShowVehicleInfoView(true);
                                        }
                                        CustomerRelatedProcessing(false);
                                    }
                                }));
                                MessageBoxHelper.ShowQuestion("There are " + response.TicketCount + " held tickets for this customer. Would you like to:", "Customer Held Tickets", actions: buttons, priority: DispatcherPriority.ApplicationIdle);
                            } else {
                                if (ComputerSettings.WarnNoDeliveryVehicle) {
                                    ShowVehicleInfoView(true);
                                }
                                CustomerRelatedProcessing(false);
                            }
                        } else {
                            // A failed check is only reported in the status area. The same
                            // continuation as a zero count still runs, so a service failure never
                            // blocks the customer flow.
                            StatusMessageHelper.Show(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                            if (ComputerSettings.WarnNoDeliveryVehicle) {
                                ShowVehicleInfoView(true);
                            }
                            CustomerRelatedProcessing(false);
                        }
                    });
            } catch (Exception ex) {
                LoggingMediator.Log(ex);
            }
        }
        /// <summary>
        /// Applies the rule behaviors for freight tickets applied to a ticket header. Adds the freighttkt to the ticketInfoslikes.
        /// </summary>
        /// <param name="freighttkt"></param>
        private void CloseFreightTicketRules(TicketInformation freighttkt) {
            //Apply behaviors for CloseFreightTicket
            var evaluatedRules = RulesHelper.EvaluateRules(RuleEventType.CloseFreightTicket, freighttkt, null);
            // Returning here happens before the disclaimers are cleared. FormDisclaimer,
            // PadDisclaimer and TicketInfo.FreightTicket therefore keep whatever values they held
            // before.
            if (evaluatedRules.StatusLevel == RuleEvaluationStatus.DoNothing) {
                return;
            }
            var message = string.Empty;
            // Both disclaimers are reset so text from an earlier evaluation is not carried over.
            // Each rule message is appended with CRLF to every target listed in its PrintOn, so
            // one rule can reach the popup, the form and the signature pad at once.
            FormDisclaimer = string.Empty;
            PadDisclaimer = string.Empty;
            foreach (var rule in evaluatedRules.PrintDocumentRules) {
                if (rule.PrintOn.Contains(RuleDisplayOn.Screen)) { //print only if intended for the PopUp
                    message += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.Form)) { //print only if intended for the Form
                    FormDisclaimer += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.SignaturePad)) { //print only if intended for the Pad
                    PadDisclaimer += rule.RuleMessage + "\r\n";
                }
            }
            // The popup appears only when at least one rule targets the screen.
            if (!string.IsNullOrEmpty(message)) {
                MessageBoxHelper.Show(message, "");
            }
            // A new RelatedTicketInformation receives the mapped freight ticket fields.
            // TicketHeadId is set after mapping, so it holds the freight ticket's Id whatever the
            // map copies.
            TicketInfo.FreightTicket = new RelatedTicketInformation();
            Mapper.Map(freighttkt, TicketInfo.FreightTicket);
            TicketInfo.FreightTicket.TicketHeadId = freighttkt.Id;
        }
        /// <summary>
        /// TicketStatus is set before GetTicketInformation runs, so information built from
        /// TicketInfo carries the closing status. The two log saves run in the background and are
        /// not awaited before UpdateTicket is called.
        /// </summary>
        private void CloseTicketImplementation() {
            // Save invalid required fields
            SaveInvalidRequiredFields();

            //Ticket is ready to be closed.
            TicketInfo.TicketStatus = _closeTicketHeaderStatus;
            // Only a ticket without a close date gets a currency conversion log entry.
            // DateTime.Now is captured before the background call, so the request carries the
            // moment of closing rather than the moment the worker runs.
            if (!TicketInfo.DateClosed.HasValue) {
                var dateClosed = DateTime.Now;
                AsyncWorker.Execute(
                    () => AddTicketHeadCurrencyConversionLogEntry(new AddTicketHeadCurrencyConversionLogEntryRequest {
                        TicketHeadid = TicketInfo.Id,
                        DateClosed = dateClosed
                    }),
                    response => {
                        // A failed log entry is only reported and does not stop the close.
                        if (!response.Success) {
                            StatusMessageHelper.Show(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                        }
                    });
            }
            var ticketInformation = GetTicketInformation();
            UpdateTicket(ticketInformation, _closeCallBack);
        }

        /// <summary>
        /// Builds one log row for each validation result. Header results use the ticket Id as
        /// RefId, and line item results use the item Id. Each row gets a new Guid and the current
        /// time. For example, two header results plus line items with one and zero results give
        /// three rows, all sent in one request for this ticket.
        /// </summary>
        private void SaveInvalidRequiredFields() {
            var logCollection = new List<GovernmentReportInvalidRequiredFieldLogInformation>();
            // Enum values are stored as ints. A null Value becomes an empty string, and Text1
            // becomes the description.
            logCollection.AddRange(TicketInfo.GovernmentReportValidationResultCollection.Select(log => new GovernmentReportInvalidRequiredFieldLogInformation {
                Id = Guid.NewGuid(),
                TicketHeadId = TicketInfo.Id,
                RefId = TicketInfo.Id,
                GovernmentReportTemplateFieldItemRequiredFieldId = log.RequiredFieldId,
                GovernmentReportValidationType = (int)log.Type,
                GovernmentReportValidationResultType = (int)log.ResultType,
                Value = log.Value != null ? log.Value.ToString() : string.Empty,
                Description = log.Text1,
                DateCreated = DateTime.Now
            }));
            // Line item rows share the ticket's TicketHeadId, and RefId tells them apart from
            // header rows.
            foreach (var item in LineItems) {
                logCollection.AddRange(item.GovernmentReportValidationResultCollection.Select(log => new GovernmentReportInvalidRequiredFieldLogInformation {
                    Id = Guid.NewGuid(),
                    TicketHeadId = TicketInfo.Id,
                    RefId = item.Id,
                    GovernmentReportTemplateFieldItemRequiredFieldId = log.RequiredFieldId,
                    GovernmentReportValidationType = (int)log.Type,
                    GovernmentReportValidationResultType = (int)log.ResultType,
                    Value = log.Value != null ? log.Value.ToString() : string.Empty,
                    Description = log.Text1,
                    DateCreated = DateTime.Now
                }));
            }

            // The request is sent even when no validation results exist, carrying an empty
            // collection. A failure is only shown as a status message.
            AsyncWorker.Execute(
                () => UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogs(new UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsRequest {
                    TicketHeadId = TicketInfo.Id,
                    GovernmentReportInvalidRequiredFieldLogCollection = logCollection
                }),
                response => {
                    if (!response.Success) {
                        StatusMessageHelper.Show(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        /// <summary>
        /// Saves the ticket header GovernmentReportInvalidRequiredFieldLog collection
        /// </summary>
        /// <returns></returns>
        private static UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsResponse UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogs(UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsRequest request) {
            // Uses the same null-to-failure-response pattern as the other service wrappers.
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogs(request)) as UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsResponse>();
        }

        /// <summary>
        /// Adds the ticket header currency conversion log entry.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>AddTicketHeadCurrencyConversionLogEntryResponse.</returns>
        private static AddTicketHeadCurrencyConversionLogEntryResponse AddTicketHeadCurrencyConversionLogEntry(AddTicketHeadCurrencyConversionLogEntryRequest request) {
            // Returns a populated failure response instead of null, so the close callback can test
            // Success directly.
            var response = new ServiceHelper().Call<IBackOfficeService>(s => s.AddTicketHeadCurrencyConversionLogEntry(request)) as AddTicketHeadCurrencyConversionLogEntryResponse;
            return response ?? ServiceHelper.PopulateNullResponse<AddTicketHeadCurrencyConversionLogEntryResponse>();
        }
        /// <summary>
        /// Sends an ID_Save event with the ticket number, yard location code, identification camera
        /// and displayed total amount. The customer name falls back to TicketData.CompanyName when
        /// TicketInfo.Company is null or empty. skipCheck is passed through unchanged, and a false
        /// result shows a status message.
        /// </summary>
        public void SaveIdToJPegger(bool skipCheck = false) {
            if (!Jpegger.SaveIdToJPegger(new JpeggerInformation {
                Ticket_Nbr = TicketInfo.TicketNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = "ID_Save",
                Camera_Name = ComputerSettings.IdentificationCamera,
                Amount = TotalExtendedAmountDisplay,
                Cust_Name = !string.IsNullOrEmpty(TicketInfo.Company) ? TicketInfo.Company : TicketData.CompanyName
            }, TicketInfo.CustomerId, TicketInfo.CustomerNumber, skipCheck)) {
                    StatusMessageHelper.Show("ID Image Failed to Save in JPEGger!!");
            }
        }

        #region PrintYardTicket
        /// <summary>
        /// Prints the yard ticket.
        /// </summary>
        /// <param name="ticketId">The ticket id.</param>
        /// <param name="ticketNumber">The ticket number.</param>
        private void PrintYardTicket(Guid ticketId, Int64 ticketNumber) {
            // validate to see if we need to do anything
            if (!ComputerSettings.YardTicketIsPrint) {
                // When yard ticket printing is off, the method returns silently, unlike the
                // template and printer checks below, which show a message.
                return;
            }
            //get client scale ticket template
            Guid? reportId = ComputerSettings.YardTicketReportId;
            // Without a configured report template there is nothing to print, so the user is told
            // and printing stops.
            if (!reportId.HasValue) {
                StatusMessageHelper.Show(@"No ticket form template configured");
                return;
            }
            // A null or empty printer name stops printing with a status message.
            var printer = ComputerSettings.YardTicketPrinter;
            if (printer == null || string.IsNullOrEmpty(printer)) {
                StatusMessageHelper.Show(@"Printer configuration for ticket is invalid");
                return;
            }
            byte[] imageArray = null;
            // The user seal image is loaded only when the setting is on. Otherwise the UserSeal
            // parameter carries null.
            if (ComputerSettings.UseUserSeal) {
                imageArray = Helper.LoadUserSeal();
            }
            var reportParameters = new List<ReportParameterViewModel>{
                new ReportParameterViewModel {
                    // TicketNumber and TicketHeadId are marked as filters, while the remaining
                    // parameters only supply values. The printer parameter is tagged scaleticket,
                    // the disclaimer is left empty, and the copy count is formatted with the
                    // invariant culture.
                    ParameterName = "TicketNumber",
                    TextValue = ticketNumber.ToString(),
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel {
                    ParameterName = "TicketHeadId",
                    GuidValue = ticketId,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.Guid
                },
                new ReportParameterViewModel {
                    ParameterName = "Printer",
                    TextValue = printer,
                    Text1 = "scaleticket",
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel {
                    ParameterName = "MobileSignature",
                    BoolValue = false,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel {
                    ParameterName = "Disclaimer",
                    TextValue = "",
                    ParameterType = ReportParameterControlTypes.MemoField
                },
                new ReportParameterViewModel {
                    ParameterName = "YardMemo",
                    TextValue = YardOptions.YardMemo,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel{
                    ParameterName = "NumberPrintCopies",
                    TextValue = ComputerSettings.YardTicketPrintCopies.ToString(CultureInfo.InvariantCulture),
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel {
                    ParameterName = "UserSeal",
                    ImageValue = imageArray,
                    ParameterType = ReportParameterControlTypes.Image
                }
            };
            // Prints the report selected by the configured template id using the parameters
            // assembled above.
            Helper.PrintReportById(reportId.Value, reportParameters, true);
        }
        #endregion
    }
}
