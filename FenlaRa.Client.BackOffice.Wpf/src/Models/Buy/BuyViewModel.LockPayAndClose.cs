/*
 * Handles the back-office buy ticket's lock and unlock calls, vehicle and address selection,
 * paying and closing. Each static service wrapper casts the IBackOfficeService result and swaps a
 * null or wrongly typed response for PopulateNullResponse's object. Paying runs PayTicket, then
 * the cash drawer load, then HandleLoadCashDrawerResponse, which stores ProcessPayTicket in
 * _closeCallBack only on success and then calls CloseTicket. CloseTicket checks line items, tare
 * weights, quote and purchase order weights before StartCloseTicketProcedure evaluates close rules
 * and runs the close procedure. Vehicle editing goes from ShowVehicleInfoView through
 * EditVehicleViewModelClosed into TicketInfo, and can chain into the address lookup.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketPay;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public partial class BuyViewModel : TouchActionViewModel, IViewModelExtended, IHaveKeyboardControl
    {
        /// <summary>
        /// Calls SaveInventoryAdjustmentFromLineItem on the service. The `as` cast gives null both
        /// when the service returns null and when it returns another type, and either case is
        /// replaced by PopulateNullResponse's object.
        /// </summary>
        private static SaveInventoryAdjustmentFromLineItemResponse SaveInventoryAdjustmentFromLineItem(
            SaveInventoryAdjustmentFromLineItemRequest request)
        {
            var response =
                (new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SaveInventoryAdjustmentFromLineItem(request))) as
                        SaveInventoryAdjustmentFromLineItemResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromLineItemResponse>();
            }
            return response;
        }

        /// <summary>
        /// Runs synchronously on the calling thread. A failed unlock is shown as a status error
        /// unless supressError is true, in which case the failure is dropped.
        /// </summary>
        private void UnlockTicket(Guid ticketId, bool supressError = false)
        {
            var response = UnlockTicket(new UnlockTicketRequest
                {
                    TicketId = ticketId,
                });

            if (!response.Success && !supressError)
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Static wrapper for the service's UnlockTicket. It uses the same null-or-wrong-type
        /// substitution as the other wrappers, so the instance overload can read Success directly.
        /// </summary>
        private static UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
        {

            var response = (new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTicket(request))) as UnlockTicketResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<UnlockTicketResponse>();

            return response;
        }

        /// <summary>
        /// Runs the lock request through AsyncWorker and puts the model in the Busy status while
        /// the call runs. The request records Environment.MachineName as the workstation, and the
        /// completion callback reports only failures.
        /// </summary>
        private void LockTicket(Guid ticketId)
        {
            AsyncWorker.Execute(() => LockTicket(new LockTicketRequest { TicketId = ticketId, Workstation = Environment.MachineName }), (LockTicketResponse response) =>
            {
                if (!response.Success)
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }, null, ModelStatus.Busy);
        }

        /// <summary>
        /// Static wrapper for the service's LockTicket, run on the AsyncWorker's work delegate
        /// rather than the completion callback.
        /// </summary>
        private static LockTicketResponse LockTicket(LockTicketRequest request)
        {
            var response = (new ServiceHelper().Call<IBackOfficeService>(service => service.LockTicket(request))) as LockTicketResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<LockTicketResponse>();

            return response;
        }

        /// <summary>
        /// Assigned as _closeCallBack by HandleLoadCashDrawerResponse. With any auto-pay option on
        /// and a ticket that is no longer Open, it builds a PayTicketViewModel for the ticket and
        /// goes straight back to the home layout without opening the pay view.
        /// </summary>
        private void ProcessPayTicket(Guid ticketId)
        {
            if (YardOptions.EnableCashAutoPay || YardOptions.EnableCheckAutoPay || YardOptions.EnableEzCashAutoPay)
            {
                if (TicketInfo.TicketStatus != TicketHeaderStatus.Open)
                {
                    var autoPayPayticketViewmodel = new PayTicketViewModel(TicketInfo.Id);
                    PayTicketClosed();
                    return;

                }
            }

            // The normal path opens the TicketPay/PayTicket view. PayTicketClosed is subscribed so
            // the home menu and default layout are restored when that view closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += PayTicketClosed;
            Controller.Action("TicketPay", "PayTicket", new { ticketId = ticketId }, sinks);
            Shell.Current.SelectedTopLevelView = 0;

        }

        /// <summary>
        /// Entry point for paying. LineItems.All returns true for an empty list, so a ticket with
        /// no line items gets the same "no approved items" error as one where none are Approved.
        /// </summary>
        private void PayTicket()
        {
            if (LineItems.All(x => x.TicketItemStatus != (int)TicketItemStatus.Approved))
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoApprovedLineItemsToPay), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                return;
            }

            // Set before the drawer load so the pay intent is on record while the asynchronous
            // drawer callback is pending.
            _isPayTicket = true;

            // Loads the cash drawer for the ticket's currency. The rest of the flow continues in
            // HandleLoadCashDrawerResponse.
            DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, TicketInfo.CurrencyId);
        }

        /// <summary>
        /// Closes the ticket whether or not the drawer loaded. Only the follow-on pay step depends
        /// on success: on failure _closeCallBack is left as it was and the ticket is still closed.
        /// </summary>
        private void HandleLoadCashDrawerResponse(bool success)
        {
            if (success)
            {
                _closeCallBack = this.ProcessPayTicket;
            }

            this.CloseTicket();
        }

        /// <summary>
        /// Static wrapper shared by the existence check (CheckExistOnly true) and the real add
        /// (CheckExistOnly false) of a customer vehicle.
        /// </summary>
        private static UpdateCustomerVehicleFromBuyResponse UpdateCustomerVehicleFromBuy(UpdateCustomerVehicleFromBuyRequest request)
        {
            var response = (new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateCustomerVehicleFromBuy(request))) as UpdateCustomerVehicleFromBuyResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<UpdateCustomerVehicleFromBuyResponse>();

            return response;
        }

        /// <summary>
        /// Opens the vehicle editor, optionally after checking whether the ticket's vehicle is
        /// already on the customer. maintainExistingVehicles copies TicketInfo into the editor's
        /// data; otherwise only the customer id is passed in. With updateVehicles false the editor
        /// opens directly.
        /// </summary>
        private void ShowVehicleInfoView(bool maintainExistingVehicles = true, bool updateVehicles = false, bool deliveryVehicleButtonPressed = false)
        {
            var sinks = new ViewResultEventSinks();
            // The lambda captures deliveryVehicleButtonPressed so EditVehicleViewModelClosed can
            // skip the address lookup for that case.
            sinks.ViewClosed += (object o, ViewResultEventArgs a) => this.EditVehicleViewModelClosed(o, a, deliveryVehicleButtonPressed: deliveryVehicleButtonPressed);

            DeliveryVehicleDataViewModel deliveryVehicle = new DeliveryVehicleDataViewModel();
            if (maintainExistingVehicles)
            {
                Mapper.Map(TicketInfo, deliveryVehicle);
            }
            else
            {
                deliveryVehicle.CustomerId = TicketInfo.CustomerId;
            }


            if (updateVehicles)
            {
                // An empty make id means there is no vehicle to check, so the editor opens without
                // calling the service.
                if (TicketInfo.VehicleMakeId == Guid.Empty)
                {
                    Controller.Action("Buy", "EditVehicle", new { loadedVehicle = deliveryVehicle }, sinks);
                    return;
                }

                // Fields are copied by hand after Mapper.Map because the ticket's Vehicle-prefixed
                // properties and their ...Id variants feed VehicleInformation's differently named
                // members, such as Body and BodyUdlvId.
                VehicleInformation vehicle = new VehicleInformation();
                Mapper.Map(TicketInfo, vehicle);
                vehicle.Body = TicketInfo.VehicleBody;
                vehicle.Make = TicketInfo.VehicleMake;
                vehicle.Model = TicketInfo.VehicleModel;
                vehicle.BodyUdlvId = TicketInfo.VehicleBodyId;
                vehicle.Color = TicketInfo.VehicleColor;
                vehicle.ColorUdlvId = TicketInfo.VehicleColorId;
                vehicle.Plate = TicketInfo.VehiclePlate;
                vehicle.State = TicketInfo.VehicleState;
                vehicle.Year = TicketInfo.VehicleYear;

                var existVehicleResponse = UpdateCustomerVehicleFromBuy(new UpdateCustomerVehicleFromBuyRequest
                {
                    CustomerId = TicketInfo.CustomerId,
                    Vehicle = vehicle,
                    CheckExistOnly = true,
                });

                if (!existVehicleResponse.Success)
                {
                    MessageBoxHelper.ShowError(existVehicleResponse.FailureInformation, Helper.GetTextOptionsText(TextBindingName.ErrorCaption));
                    return;
                }
                // Answering Yes adds the vehicle to the customer without opening the editor; No or
                // Cancel opens the editor instead. When the vehicle already exists, neither
                // happens and the method ends without showing the editor.
                if (!existVehicleResponse.VehicleExist)
                {
                    MessageBoxHelper.ShowQuestion(
                        Helper.GetTextOptionsText(TextBindingName.AddVehicleToCustomerQuestion),
                        Helper.GetTextOptionsText(TextBindingName.VehicleCaption),
                        MessageBoxButtons.YesNoCancel,
                        m =>
                        {
                            if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                this.UpdateCustomerVehicleImplementation(vehicle);
                            }
                            else
                            {
                                Controller.Action("Buy", "EditVehicle", new { loadedVehicle = deliveryVehicle }, sinks);
                                return;
                            }
                        });
                    return;
                }

            }
            else
            {
                Controller.Action("Buy", "EditVehicle", new { loadedVehicle = deliveryVehicle }, sinks);
            }


        }
        /// <summary>
        /// Runs when the vehicle editor closes. A null model or a cancelled editor leaves
        /// TicketInfo unchanged, but the address lookup below still runs.
        /// </summary>
        private void EditVehicleViewModelClosed(object obj, ViewResultEventArgs args, bool deliveryVehicleButtonPressed = false)
        {
            var model = args.ViewResult.Model as EditVehicleViewModel;
            if (model != null && !model.IsCancel)
            {
                // A selected vehicle with an empty Id counts as no selection, and every vehicle
                // field on the ticket is cleared.
                if (model.Model != null && model.Model.SelectedVehicle != null && model.Model.SelectedVehicle.Id != Guid.Empty)
                {
                    var vehicle = model.Model.SelectedVehicle;
                    TicketInfo.VehicleId = vehicle.Id;

                    // Null ids become Guid.Empty and null strings become "", so the ticket never
                    // holds nulls for these vehicle fields.
                    TicketInfo.VehicleModelId = vehicle.ModelId ?? Guid.Empty;
                    TicketInfo.VehicleMakeId = vehicle.MakeId ?? Guid.Empty;
                    TicketInfo.VehicleColorId = vehicle.ColorId ?? Guid.Empty;
                    TicketInfo.VehicleBodyId = vehicle.BodyId ?? Guid.Empty;

                    TicketInfo.VehicleColor = vehicle.Color ?? "";
                    TicketInfo.VehicleYear = vehicle.Year ?? "";
                    TicketInfo.VehicleMake = vehicle.Make ?? "";
                    TicketInfo.VehicleModel = vehicle.Model ?? "";
                    TicketInfo.VehicleBody = vehicle.Body ?? "";
                    TicketInfo.VehiclePlate = vehicle.Plate ?? "";
                    TicketInfo.VehicleState = vehicle.State ?? "";
                }
                else
                {
                    TicketInfo.VehicleId = Guid.Empty;

                    TicketInfo.VehicleModelId = Guid.Empty;
                    TicketInfo.VehicleMakeId = Guid.Empty;
                    TicketInfo.VehicleColorId = Guid.Empty;
                    TicketInfo.VehicleBodyId = Guid.Empty;

                    TicketInfo.VehicleColor = string.Empty;
                    TicketInfo.VehicleYear = string.Empty;
                    TicketInfo.VehicleMake = string.Empty;
                    TicketInfo.VehicleModel = string.Empty;
                    TicketInfo.VehicleBody = string.Empty;
                    TicketInfo.VehiclePlate = string.Empty;
                    TicketInfo.VehicleState = string.Empty;
                }

                // Trailer data is handled apart from the vehicle. Choosing a vehicle but no
                // trailer clears the trailer fields and keeps the vehicle.
                if (model.Model != null && model.Model.SelectedTrailer != null && model.Model.SelectedTrailer.Id != Guid.Empty)
                {
                    var trailer = model.Model.SelectedTrailer;
                    TicketInfo.TrailerId = trailer.Id;

                    TicketInfo.TrailerModelId = trailer.ModelId ?? Guid.Empty;
                    TicketInfo.TrailerMakeId = trailer.MakeId ?? Guid.Empty;
                    TicketInfo.TrailerBodyId = trailer.BodyId ?? Guid.Empty;

                    TicketInfo.TrailerMake = trailer.Make ?? "";
                    TicketInfo.TrailerModel = trailer.Model ?? "";
                    TicketInfo.TrailerBody = trailer.Body ?? "";
                    TicketInfo.TrailerPlate = trailer.Plate ?? "";
                    TicketInfo.TrailerState = trailer.State ?? "";
                }
                else
                {
                    TicketInfo.TrailerId = Guid.Empty;

                    TicketInfo.TrailerModelId = Guid.Empty;
                    TicketInfo.TrailerMakeId = Guid.Empty;
                    TicketInfo.TrailerBodyId = Guid.Empty;

                    TicketInfo.TrailerMake = string.Empty;
                    TicketInfo.TrailerModel = string.Empty;
                    TicketInfo.TrailerBody = string.Empty;
                    TicketInfo.TrailerPlate = string.Empty;
                    TicketInfo.TrailerState = string.Empty;
                }

                // Persists the edited vehicle and trailer by rebuilding the ticket information
                // from TicketInfo and sending it through UpdateTicket.
                var ticketInformation = GetTicketInformation();
                UpdateTicket(ticketInformation);
            }
            // Decides whether to open the address lookup. A successful fetch opens it only when at
            // least one address exists and the delivery-vehicle button was not used. A failed
            // fetch always opens it, and a successful fetch with zero addresses opens nothing.
            var addresses = GetCustomerAddresses(new GetCustomerAddressesRequest
            {
                CustomerId = this.TicketInfo.CustomerId,
            });
            if (addresses.Success)
            {
                if (addresses.Addresses.Count >= 1 && !deliveryVehicleButtonPressed)
                    this.EditCustomerAddress();
            }
            else
            {
                this.EditCustomerAddress();
            }
        }

        /// <summary>
        /// Adds the vehicle for real (CheckExistOnly false). A success status is shown only when
        /// the service reports VehicleAdded, so a successful call that added nothing stays silent.
        /// </summary>
        private void UpdateCustomerVehicleImplementation(VehicleInformation vehicle)
        {
            var updateVehicleResponse = UpdateCustomerVehicleFromBuy(new UpdateCustomerVehicleFromBuyRequest
            {
                CustomerId = TicketInfo.CustomerId,
                Vehicle = vehicle,
                CheckExistOnly = false,
            });

            if (!updateVehicleResponse.Success)
            {
                MessageBoxHelper.ShowError(updateVehicleResponse.FailureInformation, Helper.GetTextOptionsText(TextBindingName.ErrorCaption));
                return;
            }

            if (updateVehicleResponse.VehicleAdded)
                Controller.Status(Helper.GetTextOptionsText(TextBindingName.VehicleAddedToCustomer), ApplicationStatus.Ready);
        }

        /// <summary>
        /// Static wrapper for the service's GetCustomerAddresses. The same null substitution lets
        /// EditVehicleViewModelClosed branch on Success.
        /// </summary>
        private static GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
        {
            var response = (new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddresses(request))) as GetCustomerAddressesResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>();

            return response;
        }

        private void EditCustomerAddress()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += this.EditCustomerAddressClosed;
            // Prefers the company name and falls back to first and last name joined by a space.
            // For example, Company "" with FirstName "A" and LastName "B" gives "A B".
            var companyOrContactName = string.IsNullOrEmpty(TicketInfo.Company) ? TicketInfo.FirstName + " " + TicketInfo.LastName : TicketInfo.Company;
            Controller.Action("Customer", "CustomerAddressLookup", new { customerId = TicketInfo.CustomerId, companyOrContactName = companyOrContactName }, sinks);
        }

        /// <summary>
        /// Applies the address picked in the lookup; a cancelled or null model leaves the ticket as
        /// it is. A null address, a null type, or a type containing "Default" or "Primary"
        /// (case-sensitive) clears CustomerAddressId. For example, type "Primary Billing" stores a
        /// null id while still showing Address1.
        /// </summary>
        private void EditCustomerAddressClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as Shared.CustomerAddressLookupViewModel;
            if (model != null && !model.IsCancel)
            {
                Shared.CustomerAddressDataViewModel address = model.SelectedAddress;
                if (address == null || address.AddressType == null || address.AddressType.Contains("Default") || address.AddressType.Contains("Primary"))
                {
                    TicketInfo.CustomerAddressId = null;
                    TicketInfo.AddressDisplay = address == null ? string.Empty : address.Address1;
                    return;
                }
                TicketInfo.CustomerAddressId = address.Id;
                TicketInfo.AddressDisplay = address.Address1;
            }
        }

        /// <summary>
        /// ViewClosed handler for the pay view. It restores the home menu and default layout only
        /// when the closed view's model is a PayTicketViewModel.
        /// </summary>
        void PayTicketClosed(object sender, ViewResultEventArgs args)
        {
            if (args.ViewResult.Model is PayTicketViewModel)
            {
                LoadHomeMenu();
                ApplyDefaultLayout();
            }
        }

        /// <summary>
        /// Overload used by the auto-pay path in ProcessPayTicket, where no view was opened and
        /// there are no event arguments.
        /// </summary>
        void PayTicketClosed()
        {
            LoadHomeMenu();
            ApplyDefaultLayout();
        }

        /// <summary>
        /// Validates the ticket before closing, in order: approved items, tare weights, then quote
        /// weights, then purchase order weights. A failed check shows a message and stops.
        /// </summary>
        private void CloseTicket()
        {
            if (LineItems.All(x => x.TicketItemStatus != (int)TicketItemStatus.Approved))
            {
                StatusMessageHelper.Show("You must have at least 1 line item in order to close the ticket.", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                return;
            }

            // Tare weights are not checked for truck-percent tickets. Otherwise, when the computer
            // setting requires it, every Approved item must have one; items in other statuses are
            // ignored.
            if (!this.TicketInfo.IsTruckPercent && ComputerSettings.IsTareWeightRequired)
            {
                if (this.LineItems.Any(i => !i.HasTareWeightBeenEntered && i.TicketItemStatus == (int)TicketItemStatus.Approved))
                {
                    MessageBoxHelper.ShowWarning("All items must have a tare weight entered.", "Tare Weight Required");
                    return;
                }
            }

            // Quotes are refreshed before eligibility is checked. If grades are ineligible, the
            // close continues only from the warning's Yes answer. That path calls
            // StartCloseTicketProcedure directly, so the purchase order check below is skipped.
            if (Quotes != null && Quotes.Any())
            {
                this.QuotesRefresh();
                var quoteIneligibleGrades = this.CheckQuoteWeightsBeforeClose();
                if (quoteIneligibleGrades != null && quoteIneligibleGrades.Any())
                {
                    MessageBoxHelper.ShowWarning(this.WeightNotQuoteEligible(quoteIneligibleGrades), Helper.GetTextOptionsText(TextBindingName.WeightNotEligibleCaption), MessageBoxButtons.YesNoCancel,
                        (m =>
                        {
                            if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                this.StartCloseTicketProcedure();
                            }
                            else
                            {
                                return;
                            }
                        }));
                    // Returns right away because the message box answer arrives in the callback.
                    // Without this return the close would start before the user answers.
                    return;
                }
            }
            // Purchase order weights are checked only when a purchase order is selected. Like the
            // quote check, Yes goes straight to StartCloseTicketProcedure.
            if (PurchaseOrders != null && PurchaseOrders.Any() && selectedPurchaseOrder != null)
            {
                PurchaseOrdersRefresh();
                var purchaseOrderIneligibleGrades = this.CheckPurchaseOrderWeightsBeforeClose();
                if (purchaseOrderIneligibleGrades != null && purchaseOrderIneligibleGrades.Any())
                {

                    MessageBoxHelper.ShowWarning(WeightNotPurchaseOrderEligible(purchaseOrderIneligibleGrades), Helper.GetTextOptionsText(TextBindingName.WeightNotEligibleCaption), MessageBoxButtons.YesNoCancel,
                        (m =>
                        {
                            if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                this.StartCloseTicketProcedure();
                            }
                            else
                            {
                                return;
                            }
                        }));
                    return;
                }
            }

            this.StartCloseTicketProcedure();
        }

        /// <summary>
        /// Evaluates CloseTicket rules on a fresh snapshot of the ticket. A Deny result shows one
        /// error box per PurchaseItemRules entry and stops the close.
        /// </summary>
        private void StartCloseTicketProcedure()
        {
            var ticketInfo = this.GetTicketInformation();
            var r = RulesHelper.EvaluateRules(RuleEventType.CloseTicket, ticketInfo);
            if (r.StatusLevel == RuleEvaluationStatus.Deny)
            {
                foreach (var i in r.PurchaseItemRules)
                {
                    MessageBoxHelper.Show(
                        i.RuleMessage,
                        Helper.GetTextOptionsText(TextBindingName.RuleRejectedCaption),
                        MessageBoxButtons.OK,
                        MessageBoxImages.Error);
                }

                return;
            }

            // When the computer setting asks for a signature at close, the before-close rules run
            // on the same snapshot before the procedure starts.
            if (ComputerSettings.SignatureAtClose)
            {
                this.RunBeforeCloseTicketRules(ticketInfo);
            }

            // The header status is set to Closed before the procedure runs. The procedure gets
            // CloseTicketImplementation as its delegate and runs against this view model.
            this._closeTicketHeaderStatus = TicketHeaderStatus.Closed;
            var closeTicketProcedure = new Buy.Models.CloseTicketProcedureViewModel(this.CloseTicketImplementation);
            closeTicketProcedure.Run(this);
        }
    }
}
