/*
 * Attaches a looked-up customer to the current buy ticket, then checks that customer against an
 * external do-not-buy service and loads the ticket's approvals. AddCustomerImplementation copies
 * customer and pay-to data into a new ticket record and initializes the ticket. It then either
 * checks for held tickets or runs the vehicle prompt and CustomerRelatedProcessing. Next it
 * applies the customer's currency and starts DoNotBuySearch. DoNotBuySearch is async void, so the
 * caller returns while the search is still running, and its results arrive later as message boxes
 * whose Void choice calls VoidTicketHandler. CheckApproval and CheckApprovalByTicket both write
 * the approval lists into TicketInfo.Approvals and refresh the pay button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using CODE.Framework.Wpf.Mvvm;
using BelmeVexService.LeadsOnline;
using BelmeVexService.OhioDps;
using BelmeVexService.OhioDps.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using DoNotBuySearchRequest = BelmeVexService.OhioDps.RnR.DoNotBuySearchRequest;
using DoNotBuySearchResponse = BelmeVexService.OhioDps.RnR.DoNotBuySearchResponse;
using StatusMessageHelper = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.StatusMessageHelper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Builds the ticket from customer.SelectedCustomer, which must be non-null; payToCust is
        /// optional and, when given, replaces every pay-to field with that other customer's data.
        /// </summary>
        private void AddCustomerImplementation(CustomerLookupViewModel customer, CustomerListDataViewModel payToCust)
        {
            // Without a separate pay-to customer, PayToId, PayToCompany and the pay-to names come
            // from the selected customer's own pay-to fields, while PayToNumber takes the selected
            // customer's CustomerNumber. The one AwardBalance value seeds AwardBalance,
            // InitialCustomerAwardBalance and TicketRewardTotal.
            var cust = new TicketDataViewModel()
            {
                CustomerId = customer.SelectedCustomer.Id,
                Company = customer.SelectedCustomer.Company,
                FirstName = customer.SelectedCustomer.FirstName,
                LastName = customer.SelectedCustomer.LastName,
                CustomerNumber = customer.SelectedCustomer.CustomerNumber,
                PayToId = payToCust == null ? customer.SelectedCustomer.PayToId : payToCust.Id,
                PayToCompany = payToCust == null ? customer.SelectedCustomer.PayToCompany : payToCust.Company,
                PayToFirstName = payToCust == null ? customer.SelectedCustomer.PayToFirstName : payToCust.FirstName,
                PayToLastName = payToCust == null ? customer.SelectedCustomer.PayToLastName : payToCust.LastName,
                PayToNumber = payToCust == null ? customer.SelectedCustomer.CustomerNumber : payToCust.CustomerNumber,
                AwardBalance = customer.SelectedCustomer.AwardBalance,
                InitialCustomerAwardBalance = customer.SelectedCustomer.AwardBalance,
                AwardLevel = customer.SelectedCustomer.AwardLevel,
                TicketRewardTotal = customer.SelectedCustomer.AwardBalance,
                PrintPrices = customer.SelectedCustomer.ShowPriceOnTicket,
                RestrictItemsToPriceList = customer.SelectedCustomer.RestrictItemsToPriceList
            };

            // Initial Ticket Info 
            InitializeTicketInfo(cust);

            //Initial Ticket Currency Handler
            TicketCurrencyHandler.TicketHeadId = TicketInfo.Id; 
            
            // Runs after InitializeTicketInfo, so it reads the copied values from TicketInfo. A
            // blank company becomes the person's name, so FirstName "Ann" and LastName "Lee" give
            // "Ann Lee". If both names are empty, the result is a single space.
            if (string.IsNullOrEmpty(TicketInfo.Company))
            {
                TicketInfo.Company = TicketInfo.FirstName + " " + TicketInfo.LastName;
            }

            // Applies the same fallback to the pay-to side, building the name from the pay-to
            // first and last names.
            if (string.IsNullOrEmpty(TicketInfo.PayToCompany))
            {
                TicketInfo.PayToCompany = TicketInfo.PayToFirstName + " " + TicketInfo.PayToLastName;
            }

            UseSelectedCustomer = true;

            // When held-ticket warnings are on, only CheckHeldTicketsByCustomer runs here. In that
            // branch, the vehicle prompt and CustomerRelatedProcessing are not called from this
            // method.
            if (ComputerSettings.WarnHeldTickets)
            {
                CheckHeldTicketsByCustomer(TicketInfo.CustomerId);
            }
            else
            {
                UseSelectedCustomer = true;
                if (ComputerSettings.WarnNoDeliveryVehicle)
                {
                    ShowVehicleInfoView(true, false, false);
                }

                // Passing false lets CustomerRelatedProcessing apply the customer's ticket layout
                // after it loads the messages, purchase order, quote and approvals.
                CustomerRelatedProcessing(false);
            }

            // The customer's currency is applied only when the handler has a non-empty currency
            // list, so a null or empty list leaves the ticket currency unchanged.
            if (TicketCurrencyHandler.CurrencyList != null && TicketCurrencyHandler.CurrencyList.Any())
            {
                TicketCurrencyHandler.SetCurrencyById(customer.SelectedCustomer.CurrencyId, false);
            }

            // Runs last, after the ticket and its currency are set up, so the Void choice in the
            // search results acts on an initialized ticket. Because the call is not awaited, this
            // method returns before the search finishes.
            DoNotBuySearch(customer.SelectedCustomer);
        }

        /// <summary>
        /// Does nothing unless the yard enables the do-not-buy search. Every outcome is shown to
        /// the operator through the status bar or a message box. It returns nothing to the caller,
        /// and any exception it throws is not seen by AddCustomerImplementation.
        /// </summary>
        private async void DoNotBuySearch(CustomerListDataViewModel customer)
        {
            if (YardOptions.BelmeVexServiceDoNotBuySearchEnabled)
            {
                // A customer exempt at either the city or the state level skips the search
                // entirely. The status bar then reports a pass.
                if (customer.ExemptCity || customer.ExemptState)
                {
                    StatusMessageHelper.Show("Do Not Buy Search Passed because exempt from city or state.", ApplicationStatus.Ready, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    return;
                }

                // Collects one line per missing identity field. All five fields are checked for
                // both service types, even though the LeadsOnline request does not send IdState.
                var requiredSearchMissingFields = new StringBuilder();

                if (string.IsNullOrEmpty(customer.FirstName))
                {
                    requiredSearchMissingFields.AppendLine("First Name is required.");
                }

                if (string.IsNullOrEmpty(customer.LastName))
                {
                    requiredSearchMissingFields.AppendLine("Last Name is required.");
                }

                if (customer.BirthDate == null)
                {
                    requiredSearchMissingFields.AppendLine("Birth Date is required.");
                }

                if (string.IsNullOrEmpty(customer.IdNumber))
                {
                    requiredSearchMissingFields.AppendLine("Driver License Number is required.");
                }

                if (string.IsNullOrEmpty(customer.IdState))
                {
                    requiredSearchMissingFields.AppendLine("Driver License State is required.");
                }

                // If any field is missing, an error box lists the gaps and no search request is
                // sent. The busy overlay has not been turned on yet at this point.
                if (!string.IsNullOrEmpty(requiredSearchMissingFields.ToString()))
                {
                    requiredSearchMissingFields.AppendLine(string.Format("\n" + "Please fill in the missing fields for the customer, or exempt the customer."));
                    MessageBoxHelper.ShowError(requiredSearchMissingFields.ToString(), "Do Not Buy Search Error", MessageBoxButtons.OK,  (x) => { });
                }
                else
                {
                    // The overlay goes up before the service call, and each success or failure
                    // branch below clears it again after the one-second wait.
                    BusyOverlayText = "Checking Do Not Buy Search";
                    BusyOverlay = true;
                    switch (YardOptions.BelmeVexServiceType)
                    {
                        case BelmeVexServiceType.Ohio_Dps:

                            // The Ohio request sends the birth date as year-month-day, so 5 March
                            // 1980 becomes "1980-03-05". The null check in DOB never yields an
                            // empty string here, because a null BirthDate was already rejected
                            // above.
                            var request = new DoNotBuySearchRequest
                            {
                                Url = YardOptions.BelmeVexServiceUrl,
                                UserName = YardOptions.BelmeVexServiceUserName,
                                Password = YardOptions.BelmeVexServicePassword,
                                FacilityRegNumber = YardOptions.BelmeVexServiceFacilityRegNumber,
                                DriverLicenseData = new DriverLicenseData
                                {
                                    FirstName = customer.FirstName,
                                    LastName = customer.LastName,
                                    DOB = customer.BirthDate == null ? string.Empty : ((DateTime)customer.BirthDate).ToString("yyyy-MM-dd"),
                                    DLNumber = customer.IdNumber,
                                    DLState = customer.IdState
                                }
                            };
                            // When started from the UI thread, the await continues on that thread,
                            // so the overlay and message-box updates below run on it.
                            DoNotBuySearchResponse ohioDpsResponse = await OhioDpsBelmeVexService.DoNotBuySearch(request);
                            
                            // A successful response means the query ran, not that the customer is
                            // clear. Any returned records are still shown to the operator as a
                            // warning.
                            if (ohioDpsResponse.Success)
                            {
                                // Keeps the busy overlay visible for one more second after the
                                // response before it is cleared.
                                await Task.Delay(1000);
                                BusyOverlay = false;
                                BusyOverlayText = string.Empty;
                                // An empty record list counts as a pass and is reported only in
                                // the status bar. Any records trigger a blocking choice between
                                // continuing and voiding.
                                if (ohioDpsResponse.DoNotBuyData.Any())
                                {
                                    var doNotBuyDataMessage = new StringBuilder();
                                    // Starts the message with a count header, for example "2
                                    // record(s) found from Do Not Buy Search:". Each record then
                                    // follows as its string form, one per line with a blank line
                                    // after it.
                                    doNotBuyDataMessage.AppendLine(string.Format("{0} record(s) found from Do Not Buy Search:\n", ohioDpsResponse.DoNotBuyData.Count));
                                    foreach (DoNotBuyData doNotBuyData in ohioDpsResponse.DoNotBuyData)
                                    {
                                        doNotBuyDataMessage.AppendLine(doNotBuyData + Environment.NewLine);
                                    }

                                    // Continue only records a warning that the operator overrode
                                    // the search, and the ticket goes on. Void discards the ticket
                                    // through VoidTicketHandler.
                                    MessageBoxHelper.ShowExclamation(doNotBuyDataMessage.ToString(), "Do Not Buy Search",
                                        MessageBoxButtons.OK,
                                        viewActions: new List
                                            <IViewAction>
                                        {
                                            new MessageBoxViewAction("Continue", false,
                                                (x, y) =>
                                                {
                                                    // Each action callback acts only when the sender is
                                                    // a MessageBoxViewAction and does nothing for any
                                                    // other sender.
                                                    if (!(x is MessageBoxViewAction)) return;

                                                    StatusMessageHelper.Show(
                                                        "Do Not Buy Search was overridden by Operator.",
                                                        ApplicationStatus.Warning,
                                                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                                }),
                           
                                            new MessageBoxViewAction("Void", false,
                                                (x, y) =>
                                                {
                                                    if (!(x is MessageBoxViewAction)) return;

                                                    VoidTicketHandler(); 
                                                })
                                        });

                                }
                                else
                                {
                                    StatusMessageHelper.Show("Do Not Buy Search Passed.", ApplicationStatus.Ready,
                                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                }
                            }
                            else
                            {
                                // A failed Ohio call is handled like a match. The operator gets
                                // the same Continue or Void choice, so a service outage cannot
                                // silently block or silently clear the customer.
                                await Task.Delay(1000);
                                BusyOverlay = false;
                                BusyOverlayText = string.Empty;
                                var errorMessageBuilder = new StringBuilder();
                                // Joins the message of each returned Error onto its own line. An
                                // empty Errors list gives an error box with no text.
                                foreach (Error errorMessage in ohioDpsResponse.Errors)
                                {
                                    errorMessageBuilder.AppendLine(errorMessage.Message);
                                }
                                MessageBoxHelper.ShowError(errorMessageBuilder.ToString(), "Do Not Buy Search Error", MessageBoxButtons.OK,
                                    viewActions: new List
                                            <IViewAction>
                                        {
                                            new MessageBoxViewAction("Continue", false,
                                                (x, y) =>
                                                {
                                                    if (!(x is MessageBoxViewAction)) return;

                                                    StatusMessageHelper.Show(
                                                        "Do Not Buy Search was overridden by Operator.",
                                                        ApplicationStatus.Warning,
                                                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                                }),
                           
                                            new MessageBoxViewAction("Void", false,
                                                (x, y) =>
                                                {
                                                    if (!(x is MessageBoxViewAction)) return;
                                                
                                                    VoidTicketHandler(); 
                                                })
                                        });

                            }
                            break;
                        // LeadsOnline uses a different request shape but leads to the same
                        // outcomes: a pass status, a warning with Continue or Void, or an error
                        // with Continue or Void.
                        case BelmeVexServiceType.Leads_Online:

                            // Reuses the facility registration number as StoreId and joins the
                            // names with a space, for example "Ann Lee". The birth date is
                            // formatted month/day/year, so 5 March 1980 becomes "03/05/1980".
                            var request2 = new BelmeVexService.LeadsOnline.RnR.CheckDoNotBuyRequest
                            {
                                Url = YardOptions.BelmeVexServiceUrl,
                                UserName = YardOptions.BelmeVexServiceUserName,
                                Password = YardOptions.BelmeVexServicePassword,
                                StoreId = YardOptions.BelmeVexServiceFacilityRegNumber,
                                Id = customer.IdNumber,
                                Name = string.Format("{0} {1}", customer.FirstName, customer.LastName),
                                BirthDate = customer.BirthDate == null ? string.Empty : ((DateTime)customer.BirthDate).ToString("MM/dd/yyyy"),
                            };

                            var leadsOnlineResponse = await LeadsOnlineBelmeVexService.CheckDoNotBuy(request2);

                            if (leadsOnlineResponse.Success)
                            {
                                await Task.Delay(1000);
                                BusyOverlay = false;
                                BusyOverlayText = string.Empty;
                                // Same rule as the Ohio branch: no records means a pass, and one
                                // or more records must be continued past or voided by the
                                // operator.
                                if (leadsOnlineResponse.DoNotBuyInfos.Any())
                                {
                                    var doNotBuyDataMessage = new StringBuilder();
                                    doNotBuyDataMessage.AppendLine(string.Format("{0} record(s) found from Do Not Buy Search:\n", leadsOnlineResponse.DoNotBuyInfos.Count));
                                    foreach (BelmeVexService.LeadsOnline.Classes.DoNotBuyInfo doNotBuyInfo in leadsOnlineResponse.DoNotBuyInfos)
                                    {
                                        doNotBuyDataMessage.AppendLine(doNotBuyInfo + Environment.NewLine);
                                    }

                                    MessageBoxHelper.ShowExclamation(doNotBuyDataMessage.ToString(), "Do Not Buy Search",
                                        MessageBoxButtons.OK,
                                        viewActions: new List<IViewAction>
                                        {
                                            new MessageBoxViewAction("Continue", false, (x, y) =>
                                            {
                                                if (!(x is MessageBoxViewAction)) return;

                                                StatusMessageHelper.Show("Do Not Buy Search was overridden by Operator.", ApplicationStatus.Warning,
                                                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                            }),
                                            new MessageBoxViewAction("Void", false,
                                                (x, y) =>
                                                {
                                                    if (!(x is MessageBoxViewAction)) return;

                                                    VoidTicketHandler(); 
                                                })

                                        });

                                }
                                else
                                {
                                    StatusMessageHelper.Show("Do Not Buy Search Passed.", ApplicationStatus.Ready,
                                                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                }

                            }
                            else
                            {
                                await Task.Delay(1000);
                                BusyOverlay = false;
                                BusyOverlayText = string.Empty;

                                // A LeadsOnline failure shows only the fault string from
                                // FaultInformation, not a list of errors.
                                MessageBoxHelper.ShowError(leadsOnlineResponse.FaultInformation.faultstring,
                                    "Do Not Buy Search Error", MessageBoxButtons.OK,
                                    viewActions: new List<IViewAction>
                                        {
                                            new MessageBoxViewAction("Continue", false, (x, y) =>
                                            {
                                                if (!(x is MessageBoxViewAction)) return;

                                                StatusMessageHelper.Show("Do Not Buy Search was overridden by Operator.", ApplicationStatus.Warning,
                                                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                                            }),
                                            new MessageBoxViewAction("Void", false,
                                                (x, y) =>
                                                {
                                                    if (!(x is MessageBoxViewAction)) return;

                                                    VoidTicketHandler(); 
                                                })
                                        });
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the customer-dependent ticket data in a fixed order: message, purchase order,
        /// quote, then approvals. Each step reads TicketInfo.CustomerId, so TicketInfo must already
        /// be initialized. Passing true skips applying the customer ticket layout.
        /// </summary>
        private void CustomerRelatedProcessing(bool skipNewTicket)
        {
            GetMessage();
            SetPurchaseOrder(TicketInfo.CustomerId);
            SetQuote(TicketInfo.CustomerId);
            CheckApproval(TicketInfo.CustomerId, TicketInfo.Id);
            if (!skipNewTicket)
            {
                ApplyCustomerTicketLayout();
            }
        }

        /// <summary>
        /// Calls the back-office service for the customer's approval lists. The as-cast gives null
        /// when the call returns nothing or a different type, and a null result is swapped for
        /// ServiceHelper.PopulateNullResponse, so callers can read Success without a null check.
        /// </summary>
        private static GetTicketApprovalListsForCustomerResponse GetTicketApprovalListsForCustomer(GetTicketApprovalListsForCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketApprovalListsForCustomer(request)) as GetTicketApprovalListsForCustomerResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketApprovalListsForCustomerResponse>();
            return response;
        }

        /// <summary>
        /// Same wrapper pattern as above, for the approval lookup keyed by ticket head id alone.
        /// </summary>
        private static GetTicketApprovalByTicketHeadIdResponse GetTicketApprovalByTicketHeadId(GetTicketApprovalByTicketHeadIdRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketApprovalByTicketHeadId(request)) as GetTicketApprovalByTicketHeadIdResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketApprovalByTicketHeadIdResponse>();
            return response;
        }

        /// <summary>
        /// Asks first for the customer's approval lists with this ticket's id. Only when that
        /// succeeds with an empty list does it fall back to the lookup by ticket alone. A failed
        /// call shows its failure text in an error box with an empty caption and leaves the
        /// approvals as they were.
        /// </summary>
        private void CheckApproval(Guid custId, Guid ticketId)
        {
            var ticketApprovalListsForCustomerResponse = GetTicketApprovalListsForCustomer(new GetTicketApprovalListsForCustomerRequest
            {
                CustomerId = custId,
                TicketHeadId = ticketId
            });

            if (ticketApprovalListsForCustomerResponse.Success)
            {
                // The empty case returns right away, because CheckApprovalByTicket sets the
                // approvals and refreshes the pay button itself.
                if (!ticketApprovalListsForCustomerResponse.ApprovalLists.Any()) //if all approved lists for customer did not find ticket id
                {
                    CheckApprovalByTicket(ticketId);
                    return;
                }
                // Replaces the ticket's approvals with the converted lists before SetPayButton
                // runs, so the pay button reflects the new approvals.
                TicketInfo.Approvals = GetApprovals(ticketApprovalListsForCustomerResponse.ApprovalLists);
                SetPayButton();
            }
            else
            {
                MessageBoxHelper.ShowError(ticketApprovalListsForCustomerResponse.FailureInformation, "");
            }
        }

        /// <summary>
        /// Fallback lookup of approvals by ticket head id. On success it overwrites
        /// TicketInfo.Approvals and refreshes the pay button; on failure it shows the failure text
        /// and changes nothing.
        /// </summary>
        private void CheckApprovalByTicket(Guid ticketId)
        {
            var ticketApprovalByTicketHeadIdResponse =
                GetTicketApprovalByTicketHeadId(new GetTicketApprovalByTicketHeadIdRequest() { TicketHeadId = ticketId });

            if (ticketApprovalByTicketHeadIdResponse.Success)
            {
                TicketInfo.Approvals = GetApprovals(ticketApprovalByTicketHeadIdResponse.ApprovalLists);
                SetPayButton();
            }
            else
            {
                MessageBoxHelper.ShowError(ticketApprovalByTicketHeadIdResponse.FailureInformation, "");
            }
        }
    }
}
