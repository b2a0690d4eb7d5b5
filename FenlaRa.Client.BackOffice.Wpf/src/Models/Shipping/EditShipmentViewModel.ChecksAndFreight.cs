/*
 * Collects the shipment editor's pre-save weight checks, its lookup dialogs, the freight-ticket
 * steps and thin wrappers around back-office service calls. The weight checks run as a chain:
 * CheckTareWeight leads to CheckNetWeight, which leads to CheckContainer. Each step can stop the
 * chain when the user answers No to a prompt. Each lookup creates a ViewResultEventSinks, hooks a
 * handler to its ViewClosed event and opens a view with Controller.Action. When that view closes,
 * the handler copies the selection back into the view-model's properties. Shared fields carry
 * state between these calls: _lookupType is set before a carrier lookup, and
 * _containerLookupApplied records which container's weight is in TareWeight.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
    {
         /// <summary>
        /// Checks the net weight.
        /// </summary>
        private void CheckNetWeight()
        {
            // When both limits are zero, the range test is skipped and the chain goes straight to
            // CheckContainer, so a zero/zero setting never triggers the out-of-range prompt.
            if (MinShipmentWeight == 0 && MaxShipmentWeight == 0)
            {
                CheckContainer();
                return;
            }

            // The range is inclusive. With min 1,000 and max 40,000, a net weight of exactly
            // 40,000 passes, but 45,000 or 500 raises the prompt.
            if (NetWeight < MinShipmentWeight || NetWeight > MaxShipmentWeight)
            {
                // The prompt is asynchronous, and the chain continues only from its callback.
                // Answering No ends the check sequence here without reaching CheckContainer.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NetWeightOutsideRange),"", MessageBoxButtons.YesNo, MessageBoxImages.Question, i =>
                {
                    // Only an explicit Yes continues; any other result, such as No, leaves the
                    // chain stopped.
                    if(i.ModelMessageBox.Result == MessageBoxResults.Yes)
                        CheckContainer();
                }, 15, null, null, DispatcherPriority.ApplicationIdle);
            }
            else
               CheckContainer();
        }

         /// <summary>
        /// Checks the tare weight.
        /// </summary>
        private void CheckTareWeight()
        {
             // Only an exact zero tare triggers the confirmation; any non-zero tare goes straight
             // on to the net weight check. This makes the order of the sequence tare, then net,
             // then container.
             if (TareWeight==0)
            {
                // As with the net weight prompt, continuing depends on the user's Yes in the
                // callback; No stops the whole sequence before the net weight is checked.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.DoYouWantToContinue), "", MessageBoxButtons.YesNo, MessageBoxImages.Question, i =>
                {
                    if (i.ModelMessageBox.Result == MessageBoxResults.Yes)
                        CheckNetWeight();
                }, 15, null, null, DispatcherPriority.ApplicationIdle);
            }
            else
                CheckNetWeight();
        }

        /// <summary>
        /// Select a contract item
        /// </summary>
        private void ContractItemLookup()
        {
            //  Invoke the contract item list and assign the result to the selected contract item (if
            //  it returns non-null)
            ViewResultEventSinks viewResultSink = new ViewResultEventSinks();
            // The handler is attached before the view is opened, so the close event of the
            // contract item list reaches GetContractItemClosed.
            viewResultSink.ViewClosed += GetContractItemClosed;


            // The list is scoped to the current contract by passing ContractHeadId as contractId.
            Controller.Action("Shipping", "ContractItemList", new { contractId = ContractHeadId }, viewResultSink);
        }

        /// <summary>
        /// Creates the freight ticket.
        /// </summary>
        private void CreateFreightTicket()
        {
            // Only a null carrier is rejected here; a Guid.Empty carrier is filtered earlier by
            // GenerateFreightRateTicket, not by this guard.
            if (CarrierId == null)
                return;

            // Rate selection is handed off to SelectFreightRate.
            SelectFreightRate();
        }

        /// <summary>
        /// Defaults the ship from to yard.
        /// </summary>
        private void DefaultShipFromToYard()
        {
            // The customer number is blanked, so the ship-from no longer refers to a customer
            // record; the address fields below come from YardOptions instead.
            ShipFromCustomerNumber = "";
            // The yard's display name is preferred; when it is null or empty, YardName is used.
            ShipFromCompany = string.IsNullOrEmpty(YardOptions.YardDisplayName) ? YardOptions.YardName : YardOptions.YardDisplayName;
            ShipFromAddress1 = YardOptions.YardAddress1;
            ShipFromAddress2 = YardOptions.YardAddress2;
            ShipFromCity = YardOptions.YardCity;
            ShipFromState = YardOptions.YardState;
            ShipFromZip = YardOptions.YardZip;
            // The country is blanked rather than taken from the yard options.
            ShipFromCountry = "";

            // Change notification is raised once, after all ship-from fields are set, so bindings
            // refresh with the complete address.
            NotifyShipFrom();
        }

        /// <summary>
        /// Documents the print.
        /// </summary>
        private void DocumentPrint(bool isReprint = false)
        {
            // A reprint does not open the printing view; it only calls UpdateShipment with these
            // flags.
            if (isReprint)
            {
                UpdateShipment(false, true);
            }
            else
            { 
                var viewResultSink = new ViewResultEventSinks();
                // ShipmentPrintingViewClosed receives the result when the printing view closes.
                viewResultSink.ViewClosed += ShipmentPrintingViewClosed;

                // The two calls differ only in whether billOfLadingNameUdlvId is part of the
                // anonymous argument object. It is included only when a value exists, so the
                // printing action never gets a null for it.
                if (BillOfLadingNameUdlvId != null)
                {
                    Controller.Action("Shipping", "ShipmentPrinting", new
                    {
                        shipmentInfo = new ShipmentInfo()
                        {
                            ContractHeadId = ContractHeadId,
                            InvoiceHeadId = InvoiceHeadId,
                            ShipmentId = Id,
                            BillToCustomerId = BillToId,
                            InvoiceOnMillOn = InvoiceOnMillOn,
                            ShipmentNumber = ShipmentNumber,
                            ShipmentType = ShipmentType,
                            PackListHeadId = PackListHeadId,
                            Rates = Rates,
                            ShipmentGrossWeight = GrossWeight,
                            ShipmentTareWeight = TareWeight,
                            ShipmentStatus = ShipmentStatus
                        },
                        billOfLadingNameUdlvId = BillOfLadingNameUdlvId,
                        isAddShipment = IsAddShipment
                    }, viewResultSink);
                }
                else
                {
                    // Same ShipmentInfo as above, built from the current weights, rates and
                    // identifiers, without the bill-of-lading argument.
                    Controller.Action("Shipping", "ShipmentPrinting", new
                    {
                        shipmentInfo = new ShipmentInfo()
                        {
                            ContractHeadId = ContractHeadId,
                            InvoiceHeadId = InvoiceHeadId,
                            ShipmentId = Id,
                            BillToCustomerId = BillToId,
                            InvoiceOnMillOn = InvoiceOnMillOn,
                            ShipmentNumber = ShipmentNumber,
                            ShipmentType = ShipmentType,
                            PackListHeadId = PackListHeadId,
                            Rates = Rates,
                            ShipmentGrossWeight = GrossWeight,
                            ShipmentTareWeight = TareWeight,
                            ShipmentStatus = ShipmentStatus
                        },
                        isAddShipment = IsAddShipment
                    }, viewResultSink);
                }
            }
        }

        /// <summary>
        /// Edits the customer.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="type">The type.</param>
        private void EditCustomer(Guid? id, ShipCustomerType type)
        {
            // A null id returns silently, so no editor opens when no customer is linked.
            if (id == null)
                return;

            // The permission check applies only to the ship-from block; carrier and ship-to edits
            // are not gated here.
            if (type == ShipCustomerType.ShipFrom && _canEditShipFrom == false)
            {
                MessageBoxHelper.ShowError(Helper.GetTextOptionsText(TextBindingName.PermissionDenied), Helper.GetTextOptionsText(TextBindingName.PermissionDenied));
                return;
            }

            var viewResultSink = new ViewResultEventSinks();
            // The lambda captures type, so the shared close handler knows which address block to
            // refresh.
            viewResultSink.ViewClosed += (sender, o) => EditCustomerClosed(type, o);
            // id.Value cannot throw here because of the null check at the top of the method.
            Controller.Action("Customer", "EditModal", new { customerId = id.Value }, viewResultSink);
        }

        /// <summary>
        /// Edits the customer closed.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="args">The <see cref="CODE.Framework.Wpf.Mvvm.ViewResultEventArgs" /> instance containing the event data.</param>
        private void EditCustomerClosed(ShipCustomerType type, ViewResultEventArgs args)
        {
            // If the closed view's model is not a CustomerEditViewModel, nothing is updated.
            var view = args.ViewResult.Model as CustomerEditViewModel;
            if (view == null)
                return;

            // The edited customer is converted to the list data model that the Update*Customer
            // methods take.
            var viewModel = view.ConvertToType<CustomerEditViewModel, CustomerListDataViewModel>();

            // Any ShipCustomerType not listed here falls through, and the data of the closed
            // editor is discarded.
            switch (type)
            {
                case ShipCustomerType.Carrier:
                    UpdateCarrierCustomer(viewModel);
                    break;
                case ShipCustomerType.ShipFrom:
                    UpdateShipFromCustomer(viewModel);
                    break;
                case ShipCustomerType.ShipTo:
                    UpdateShipToCustomer(viewModel);
                    break;
            }
        }

        /// <summary>
        /// Freights the ticket.
        /// </summary>
        /// <param name="selectedFreightRate">The selected freight rate.</param>
        /// <param name="commodity">The commodity.</param>
        private void FreightTicket(FreightRateDataModel selectedFreightRate, CommodityListInformation commodity)
        {
            // Both a chosen rate and a carrier are required; the cast of CarrierId below depends
            // on the null check here.
            if (selectedFreightRate == null || CarrierId == null)
                return;

            // The ticket is built from the shipment's current gross and tare weights, unit of
            // measure, order number and the yard's currency. The constructed object is not kept by
            // this method.
            new FreightTicketFromShipmentTicket(new FreightTicketData()
            {
                CarrierId = (Guid)CarrierId,
                RelatedId = Id,
                FreightRate = selectedFreightRate,
                GrossWeight = GrossWeight,
                TareWeight = TareWeight,
                UnitOfMeasure = UnitOfMeasure,
                PurchaseOrderNumber = OrderNumber,
                CurrencyId = YardOptions.CurrencyId
            });

        }

        /// <summary>
        /// Generates the freight rate ticket.
        /// </summary>
        private void GenerateFreightRateTicket()
        {

            // Three cases are possible. With no ticket yet and a real carrier, auto-create makes
            // the ticket without asking, the next case asks first, and in all other cases nothing
            // is created. A Guid.Empty carrier counts as no carrier.
            if (TicketHeadId == null && AutoCreateFreight && (CarrierId != null && CarrierId != Guid.Empty))
            {
                CreateFreightTicket();
                // PostUpdateOnCloseShipmentProcess always follows, whether or not a ticket was
                // created, so closing the shipment finishes in every path.
                PostUpdateOnCloseShipmentProcess();
                return;
            }

            if (TicketHeadId == null && AutoCreateFreight == false && (CarrierId != null && CarrierId != Guid.Empty))
            {
                // Both answers end in PostUpdateOnCloseShipmentProcess; Yes only adds
                // CreateFreightTicket before it.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.CreateFreightTicketMessage),
                    Helper.GetTextOptionsText(TextBindingName.Freight), MessageBoxButtons.YesNo, MessageBoxImages.Information,
                    x =>
                    {
                        if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            CreateFreightTicket();
                            PostUpdateOnCloseShipmentProcess();
                            return;
                        }

                        PostUpdateOnCloseShipmentProcess();
                    }, 15, null, null, DispatcherPriority.ApplicationIdle);
                // This return is needed because the prompt's callback already runs
                // PostUpdateOnCloseShipmentProcess. Without it, the post-update step would also
                // run at the bottom of the method, once more and before the user has answered.
                return;
            }

            // This is reached when a ticket already exists or there is no carrier, so the
            // post-update runs without any freight step.
            PostUpdateOnCloseShipmentProcess();
        }

        /// <summary>
        /// Gets the booking.
        /// </summary>
        private void GetBooking()
        {
            // Invoke the standard booking lookup control and assign the result to the selected Booking (if
            // it returns non-null)
            var viewResultSink = new ViewResultEventSinks();
            viewResultSink.ViewClosed += GetBookingResults;
            // The lookup is limited to the current yard and opened with filtering off.
            Controller.Action("Shipping", "BookingLookup", new { yardId = YardId, isFilterable = false }, viewResultSink);
        }

        /// <summary>
        /// Gets the booking results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The ViewResultEventArgs.</param>
        private void GetBookingResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as BookingLookupViewModel;
            if (model == null)
                return;


            // An empty selection from the lookup clears the booking rather than leaving the old
            // one in place.
            if (model.SelectedBooking == null)
            {
                BookingId = null;
                BookingNumber = "";
            }
            else
            {
                BookingId = model.SelectedBooking.Id;
                BookingNumber = model.SelectedBooking.BookingNumber;
            }
        }

        /// <summary>
        /// Gets the carrier address.
        /// </summary>
        private void GetCarrierAddress()
        {
            // An address lookup needs a customer id, so a null or Guid.Empty carrier stops here
            // with a warning.
            if (CarrierId == null || CarrierId == Guid.Empty)
            {
                MessageBoxHelper.Show("Please select a Carrier first.", "", MessageBoxButtons.OK, MessageBoxImages.Warning);
                return;
            }
            // _lookupType is shared state set before the dialog opens, so code running on the
            // lookup's result knows it concerns the carrier.
            _lookupType = ShippingContactType.Carrier;

            // Invoke the standard customer address lookup control and assign the result to the selected address (if
            // it returns non-null)
            var viewResultSink = new ViewResultEventSinks();
            viewResultSink.ViewClosed += GetCarrierAddressResults;
            Controller.Action("Customer", "CustomerAddressLookup", new { customerId = CarrierId, customerName = CarrierCompany },
                                viewResultSink);
        }

        /// <summary>
        /// Gets the carrier address results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The ViewResultEventArgs.</param>
        private void GetCarrierAddressResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerAddressLookupViewModel;
            if (model == null)
                return;

            // Cancelling, or closing without choosing an address, leaves every carrier address
            // field unchanged.
            if (model.SelectedAddress == null || model.IsCancel)
            { return; }

            CarrierAddressId = model.SelectedAddress.Id;
            // An address with no company keeps the current carrier company name instead of
            // blanking it.
            CarrierCompany = string.IsNullOrEmpty(model.SelectedAddress.Company) ? CarrierCompany : model.SelectedAddress.Company;
            CarrierAddress1 = model.SelectedAddress.Address1;
            CarrierAddress2 = model.SelectedAddress.Address2;
            CarrierCity = model.SelectedAddress.City;
            CarrierState = model.SelectedAddress.State;
            CarrierZip = model.SelectedAddress.Zip;
            CarrierCountry = model.SelectedAddress.Country;

            // Notification is raised after all address fields are assigned.
            NotifyCustomer();
        }

        /// <summary>
        /// Gets the carrier customer.
        /// </summary>
        private void GetCarrierCustomer()
        {
            // As in GetCarrierAddress, the contact type is recorded before the lookup opens.
            _lookupType = ShippingContactType.Carrier;

            // Invoke the standard customer lookup control and assign the result to the selected customer (if
            // it returns non-null)
            var viewResultSink = new ViewResultEventSinks();
            viewResultSink.ViewClosed += GetCarrierCustomerResults;
            // Only active customers of the carrier contact type are offered.
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Carrier }, viewResultSink);
        }

        /// <summary>
        /// Gets the carrier customer results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The ViewResultEventArgs.</param>
        private void GetCarrierCustomerResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerLookupViewModel;
            if (model == null)
                return;

            // Cancel keeps the current carrier unchanged; this differs from an empty selection,
            // handled next.
            if (model.IsCancel)
            { return; }

            // Closing with no selection clears every carrier field and returns before any address
            // lookup.
            if (model.SelectedCustomer == null)
            {
                CarrierId = null;
                CarrierCustomerNumber = "";
                CarrierCompany = "";
                CarrierAddress1 = "";
                CarrierAddress2 = "";
                CarrierCity = "";
                CarrierState = "";
                CarrierZip = "";
                CarrierCountry = "";
                NotifyCarrier();
                return;
            }
            
            CarrierId = model.SelectedCustomer.Id;
            CarrierCustomerNumber = model.SelectedCustomer.CustomerNumber;
            // The carrier's own fields are filled from the chosen customer before deciding whether
            // an address picker is needed.
            UpdateCarrierCustomer(model.SelectedCustomer);

            // The address list is fetched by a call that blocks until the service answers, using
            // the carrier id just assigned.
            var customerAddress = GetCustomerAddresses(new GetCustomerAddressesRequest()
            {
                CustomerId = (Guid)CarrierId
            });

            // With a successful response, the address picker opens when there is at least one
            // address and is skipped for zero. A failed response still opens the picker, so the
            // user can choose manually.
            if (customerAddress.Success)
            {
                if (customerAddress.Addresses.Count >= 1)
                {
                    GetCarrierAddress();
                }
            }
            else
            {
                GetCarrierAddress();
            }
        }

        /// <summary>
        /// Gets the commodity.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetCommodityResponse GetCommodity(GetCommodityRequest request)
        {
            // Calls the service and uses PopulateNullResponse when the result is null or not of
            // the expected type. The other request wrappers below follow the same pattern.
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetCommodity(request), false) as
                GetCommodityResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityResponse>();
            return result;
        }

        /// <summary>
        /// Gets the commodity.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>FenlaRa.Service.Contracts.BackOffice.CommodityInformation.</returns>
        private CommodityInformation GetCommodity(Guid id)
        {
            // The lookup is made with SkipSessionValidation set.
            var request = new GetCommodityRequest() { Id = id, SkipSessionValidation = true };
            var response = GetCommodity(request);
            // A failed response gives null, and callers such as GetFreightRateCommodity must
            // handle it.
            if (response.Success)
                return response.Commodity;

            return null;
        }

        /// <summary>
        /// Gets the container.
        /// </summary>
        private void GetContainer()
        {
            // Invoke the standard container lookup control and assign the result to the selected container (if
            // it returns non-null)
            var viewResultSink = new ViewResultEventSinks();
            viewResultSink.ViewClosed += GetContainerResults;
            // Scoped to the current yard with filtering off, like the booking lookup.
            Controller.Action("Shipping", "ContainerLookup", new { yardId = YardId, isFilterable = false }, viewResultSink);
        }

        /// <summary>
        /// The container lookup whose container weight is currently included in the tare.
        /// </summary>
        private ContainerLookupViewModel _containerLookupApplied;

        /// <summary>
        /// Gets the container results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The ViewResultEventArgs.</param>
        private void GetContainerResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as ContainerLookupViewModel;
            if (model == null)
                return;
            // The weight of the previously applied container comes off first, so swapping
            // containers never stacks their weights. Example: tare 6,500 including a 4,500
            // container, then a 3,000 container is picked: 6,500 − 4,500 = 2,000, then + 3,000 =
            // 5,000.
            if (_containerLookupApplied != null && _containerLookupApplied.SelectedContainer != null)
                TareWeight -= _containerLookupApplied.SelectedContainer.NetWeight;
            // The new lookup is recorded even when nothing was selected, so a later pick will not
            // subtract anything for it.
            _containerLookupApplied = model;
            // With no selection, the container reference is cleared and the tare stays at the
            // value with the old container removed.
            if (model.SelectedContainer == null)
            {
                ContainerNumber = "";
                ContainerId = null;
            }
            else
            {
                // The container number is stored as text through ToString.
                ContainerNumber = model.SelectedContainer.ContainerNumber.ToString();
                ContainerId = model.SelectedContainer.Id;
                // Adds the container's NetWeight to the current tare after any previously chosen
                // container's weight has been taken off. Example: tare 2,000 plus a container with
                // NetWeight 4,500 gives 6,500.
                TareWeight += model.SelectedContainer.NetWeight;
            }
        }

        /// <summary>
        /// Gets the contract combo lists.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetContractComboLists(request), false) as
                GetContractComboListsResponse ?? ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
            return result;
        }

        /// <summary>
        /// Gets the contract for shipment information.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetContractForShipmentInfo(request), false) as
                GetContractForShipmentInfoResponse ?? ServiceHelper.PopulateNullResponse<GetContractForShipmentInfoResponse>();
            return result;
        }

        /// <summary>
        /// Gets the contract from shipment.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetContractFromShipmentResponse.</returns>
        private static GetContractFromShipmentResponse GetContractFromShipment(GetContractFromShipmentRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetContractFromShipment(request), false) as
                GetContractFromShipmentResponse ?? ServiceHelper.PopulateNullResponse<GetContractFromShipmentResponse>();
            return result;
        }

        /// <summary>
        /// Gets the contract item closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The ViewResultEventArgs.</param>
        private void GetContractItemClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as ContractItemListViewModel;
            // Cancel, no selection or an unexpected model leave the current contract item and
            // weights untouched.
            if (model == null || model.IsCancel || model.SelectedContractItem == null)
            { return; }

            ContractItemId = model.SelectedContractItem.Id;

            var cntrItemListDataModel = model.SelectedContractItem;

            // The item's description is preferred for Material; when it is null or empty, the
            // inventory code is used.
            Material = string.IsNullOrEmpty(cntrItemListDataModel.Description)
                ? cntrItemListDataModel.InventoryCode
                : cntrItemListDataModel.Description;

            LoosePrice = model.SelectedContractItem.Price;

            // Choosing a contract item detaches any pack list from the shipment.
            PackListHeadId = null;
            // The stored unit of measure is reset to the yard's default scale weight whatever the
            // item's own unit is.
            _contractItemUnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();

            // Only an exact "EA" is kept; any other unit, such as "LB", becomes the yard's default
            // scale weight.
            var unitOfMeasure = model.SelectedContractItem.UnitOfMeasure == "EA" ? "EA" : YardOptions.DefaultScaleWeight.ToString();

            // properties without updates
            ShipmentItems.Clear();
            // The item list is replaced by a single line for the chosen item, carrying the
            // shipment's current gross, tare and net weights.
            ShipmentItems.Add(new ShipmentItemInformation()
            {
                ShipmentHeadId = Id,
                ContractItemId = model.SelectedContractItem.Id,
                Description = model.SelectedContractItem.Description,
                UnitOfMeasure = unitOfMeasure,
                TotalGrossWeight = GrossWeight,
                TotalTareWeight = TareWeight,
                TotalNetWeight = NetWeight
            });

            // Weights are recalculated after the item list has been replaced, scale weights first
            // and then ship weights.
            UpdateScaleWeights();
            UpdateShipWeights();
        }

        /// <summary>
        /// Gets the customer address.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetCustomerAddressResponse GetCustomerAddress(GetCustomerAddressRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetCustomerAddress(request), false) as
                GetCustomerAddressResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressResponse>();
            return result;
        }

        /// <summary>
        /// Gets the customer addresses.
        /// </summary>
        /// <param name="request">The request.</param>
        private static GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetCustomerAddresses(request), false) as
                GetCustomerAddressesResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>();
            return result;
        }

        /// <summary>
        /// Gets the customer list information.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetCustomerListInformationResponse.</returns>
        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var result =
                serviceHelper.Call<IBackOfficeService>(x => x.GetCustomerListInformation(request), false) as
                GetCustomerListInformationResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
            return result;
        }

        /// <summary>
        /// Gets the freight rate commodity.
        /// </summary>
        /// <param name="freightRate">The freight rate.</param>
        private CommodityListInformation GetFreightRateCommodity(FreightRateInformation freightRate)
        {
            // Gives null when the commodity lookup fails, otherwise the commodity converted to its
            // list form.
            var result = GetCommodity(freightRate.CommodityId);
            return result == null ? null : result.ConvertToType<CommodityInformation, CommodityListInformation>();
        }

        /// <summary>
        /// Gets the freight rate results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The ViewResultEventArgs.</param>
        private void GetFreightRateResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as SelectFreightRateViewModel;
            // Closing without choosing a rate ends the freight step with no ticket.
            if (viewModel == null || viewModel.SelectedRate == null)
                return;

            // The converted copy is used only to find the commodity; FreightTicket receives the
            // original selected rate.
            var freightRate = viewModel.SelectedRate.ConvertToType<FreightRateDataModel, FreightRateInformation>();
            var commodity = GetFreightRateCommodity(freightRate);
            FreightTicket(viewModel.SelectedRate, commodity);
        }
    }
}
