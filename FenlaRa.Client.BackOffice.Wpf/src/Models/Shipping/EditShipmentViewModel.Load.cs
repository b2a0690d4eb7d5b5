/*
 * Fills the shipment editing view model from back-office services and wires up its lookups,
 * notifications and close handling. Loading starts with LoadComboLists, which fills the dropdown
 * lists and then calls LoadShipment. LoadShipment either maps an existing shipment through
 * LoadShipmentImplementation or builds a new one with LoadDefaults. Both paths end in
 * LoadCustomerData, which starts a chain of async calls: ship-to first, then the carrier,
 * ship-from or a plain refresh. The contract loaders keep freight terms, FOB and ship-via ids in
 * private fields, and LoadComboLists copies them into the bound properties once the lists exist.
 * The lookup methods open other views with close callbacks, and the Notify methods raise change
 * events for groups of address properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Models.Email;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Edit Shipment Screen ViewModel
    /// </summary>
    public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
    {

        #region load
        /// <summary>
        /// Loads at Combo Lists
        /// </summary>
        /// <param name="shipmentId">Identifier of the shipment.</param>
        private void LoadComboLists(Guid shipmentId)
        {
            // The four user-defined types and IncludeUnits ask for one batch of lists in a single
            // round trip. The second lambda receives the response and fills the view model from
            // it.
            AsyncWorker.Execute(() => GetContractComboLists(new GetContractComboListsRequest
            {
                RequestList = new List<UserDefinedType> { UserDefinedType.FreightTerms, UserDefinedType.BillOfLadingName, UserDefinedType.FreightOnBoard, UserDefinedType.ShipVia },
                IncludeUnits = true
            }),
                response =>
                {
                    // On failure no list is filled and LoadShipment is never called, so the screen
                    // stays empty apart from the error box.
                    if (response.Success)
                    {
                        // Each list item keeps only the id and code value. Adding to existing
                        // collections means a second call would append duplicates.
                        foreach (var shipVia in response.ShipViaTypes)
                        {
                            ShipViaList.Add(new UserDefinedComboListViewModel { Id = shipVia.Id, CodeValue = shipVia.CodeValue });
                        }
                        foreach (var billOfLading in response.BillOfLadingTypes)
                        {
                            BillOfLadingList.Add(new UserDefinedComboListViewModel { Id = billOfLading.Id, CodeValue = billOfLading.CodeValue });
                        }
                        foreach (var freightOnBoard in response.FreightOnBoardTypes)
                        {
                            FreightOnBoardList.Add(new UserDefinedComboListViewModel { Id = freightOnBoard.Id, CodeValue = freightOnBoard.CodeValue });
                        }
                        foreach (var terms in response.FreightTerms)
                        {
                            FreightTermsList.Add(new UserDefinedComboListViewModel { Id = terms.Id, CodeValue = terms.CodeValue });
                        }
                        foreach (var unit in response.CommodityUnits)
                        {
                            // Commodity units fill a private list and take their text from Code
                            // rather than CodeValue.
                            _unitList.Add(new UserDefinedComboListViewModel { Id = unit.Id, CodeValue = unit.Code });
                        }

                        // The selected ids are set only after the lists are filled, so each bound
                        // combo can find a matching entry. The private fields may have been set
                        // earlier by the contract loaders.
                        FreightOnBoardUdlvId = _freightOnBoardUdlvId;
                        BillOfLadingNameUdlvId = _billOfLadingNameUdlvId;
                        FreightTermsUdlvId = _freightTermsUdlvId;
                        ShipViaUdlvId = _shipViaUdlvId;

                        // Loading the shipment is chained here so that the shipment data always
                        // arrives after its lookup lists exist.
                        LoadShipment(shipmentId);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);

        }
        /// <summary>
        /// Loads the contract.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        /// <returns>ShipmentContractInformation.</returns>
        private ShipmentContractInformation LoadContract(Guid contractId)
        {
            // Starts from an empty object, so a failed call still hands the caller a non-null
            // value to map.
            var contract = new ShipmentContractInformation();

            // The call runs on the calling thread and uses the current yard id with the contract
            // id.
            var response = GetContractForShipmentInfo(new GetContractForShipmentInfoRequest
            {
                ContractId = contractId,
                YardId = YardOptions.YardId
            });

            if (response.Success)
            {
                // The service payload replaces the empty default only when the call succeeds.
                contract = response.ShipmentContractData;
            }
            else
            {
                // After the error is shown, the empty contract is still returned and the caller
                // carries on with it.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }

            return contract;
        }

        /// <summary>
        /// Loads the contract data.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        private void LoadContractData(Guid contractId)
        {
            // A failed load returns the empty contract from LoadContract, and every step below
            // still runs on it.
            var contract = LoadContract(contractId);

            // Mapper copies the matching contract fields onto this view model. The lines after it
            // then set the values that need explicit handling.
            Mapper.Map(contract, this);
            // Unit of measure comes from the yard's default scale weight, not from the contract.
            OrderWeights = contract.OrderWeights;
            UnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            ContractHeadId = contract.ContractId;

            // Stored in fields rather than the bound properties. LoadComboLists applies them after
            // the dropdown lists are filled.
            _freightOnBoardUdlvId = contract.FreightOnBoardUdlvId;
            _freightTermsUdlvId = contract.FreightTermsUdlvId;
            _shipViaUdlvId = contract.ShipViaUdlvId;

            // A contract with a material replaces every shipment item with one zero-weight line
            // for that material. A contract without one leaves the current items alone.
            if (contract.ContractMaterialId != null)
            {
                ShipmentItems.Clear();

                // The new line is tied to the current shipment Id and uses the unit of measure set
                // just above.
                ShipmentItems.Add(new ShipmentItemInformation
                {
                    ShipmentHeadId = Id,
                    ContractItemId = contract.ContractMaterialId.Value,
                    Description = contract.ContractMaterialDescription,
                    UnitOfMeasure = UnitOfMeasure,
                    TotalGrossWeight = 0,
                    TotalTareWeight = 0,
                    TotalNetWeight = 0
                });
            }

            // Both weight totals are recomputed because the item list may have changed.
            UpdateScaleWeights();
            UpdateShipWeights();
        }

        /// <summary>
        /// Loads the contract data from shipment identifier.
        /// </summary>
        /// <param name="shipmentId">The shipment identifier.</param>
        private void LoadContractDataFromShipmentId(Guid shipmentId)
        {
            // Runs the same steps as LoadContractData, but finds the contract through the
            // shipment.
            var response = GetContractFromShipment(new GetContractFromShipmentRequest
            {
                ShipmentId = shipmentId
            });
            // Unlike LoadContractData, a failure here stops before anything is mapped, so the view
            // model keeps its current values.
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }

            var contract = response.ShipmentContractData;

            // From here on the steps match LoadContractData line for line.
            Mapper.Map(contract, this);
            OrderWeights = contract.OrderWeights;
            UnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            ContractHeadId = contract.ContractId;

            _freightOnBoardUdlvId = contract.FreightOnBoardUdlvId;
            _freightTermsUdlvId = contract.FreightTermsUdlvId;
            _shipViaUdlvId = contract.ShipViaUdlvId;

            // Items are replaced only when the contract names a material.
            if (contract.ContractMaterialId != null)
            {
                ShipmentItems.Clear();

                ShipmentItems.Add(new ShipmentItemInformation
                {
                    ShipmentHeadId = Id,
                    ContractItemId = contract.ContractMaterialId.Value,
                    Description = contract.ContractMaterialDescription,
                    UnitOfMeasure = UnitOfMeasure,
                    TotalGrossWeight = 0,
                    TotalTareWeight = 0,
                    TotalNetWeight = 0
                });
            }

            UpdateScaleWeights();
            UpdateShipWeights();
        }


        /// <summary>
        /// Loads the contract items.
        /// </summary>
        /// <param name="itmId">The item identifier.</param>
        /// <param name="shipmentLooseWeight">The shipment loose weight.</param>
        /// <param name="shipmentTareWeight">The shipment tare weight.</param>
        private void LoadContractItems(Guid itmId, decimal shipmentLooseWeight, decimal shipmentTareWeight)
        {
            // Item details come from a synchronous helper call, and the fields below are read
            // straight from its result.
            var itm = Helper.GetContractItemInfo(itmId);

            ContractItemId = itmId;
            // Falls back to the inventory code when the item has no description. The shipment line
            // below still uses the raw description.
            Material = string.IsNullOrEmpty(itm.Description) ? itm.InventoryCode : itm.Description;
            LoosePrice = itm.Price;
            // Clearing the packing list means the shipment now refers to a single contract item
            // rather than a packing list.
            PackListHeadId = null;
            _contractItemUnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();

            // Items measured in "EA" keep that unit, and every other unit becomes the yard's
            // default scale weight.
            var itmUomType = itm.UnitOfMeasure == "EA" ? "EA" : YardOptions.DefaultScaleWeight.ToString();

            // The item list is replaced with one line. With a loose weight of 1000 and a tare of
            // 200, the line gets gross 1000, tare 200 and net 800.
            ShipmentItems.Clear();
            ShipmentItems.Add(new ShipmentItemInformation
            {
                ShipmentHeadId = Id,
                ContractItemId = itm.Id,
                Description = itm.Description,
                UnitOfMeasure = itmUomType,
                TotalGrossWeight = shipmentLooseWeight,
                TotalTareWeight = shipmentTareWeight,
                TotalNetWeight = shipmentLooseWeight - shipmentTareWeight
            });

            // The weight totals are recomputed from the new single line.
            UpdateScaleWeights();
            UpdateShipWeights();
        }

        /// <summary>
        /// Loads at Customer Data
        /// </summary>
        private void LoadCustomerData()
        {
            // Customer data currently means ship-to data, which then chains on to the carrier or
            // ship-from loads.
            LoadShipToData();
        }

        /// <summary>
        /// Loads at Defaults
        /// </summary>
        private void LoadDefaults()
        {
            //Assign ID
            Id = Guid.NewGuid();

            // A new shipment is stamped with the current user, the current yard and the local
            // time. The manifest day starts as the creation time.
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            YardId = YardOptions.YardId;
            DateCreated = DateTime.Now;
            DayManifest = DateCreated;

            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;

            OrderNumber = string.Empty;
            // Ship-to order and booking numbers keep any value already set, with null becoming
            // empty. The other text fields are always cleared.
            ShipToOrderNumber = ShipToOrderNumber ?? string.Empty;
            GrossWeight = decimal.Zero;
            MillTicket = string.Empty;
            MillNetWeight = 0;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            BookingNumber = BookingNumber ?? string.Empty;
            ContainerNumber = string.Empty;
            SealNumber = string.Empty;
            Description = string.Empty;
            BillNow = false;

            // Existing items, such as the line added by a contract loader, are kept. Only a null
            // or empty list is replaced.
            if (ShipmentItems == null || !ShipmentItems.Any())
                ShipmentItems = new List<ShipmentItemInformation>();

            // A new shipment is editable and is not treated as invoiced.
            EnabledView = true;
            NotInvoiceView = true;
            JpeggerFetchSent = false;

            // When the screen was opened from a dispatch work order, the shipment is linked to it
            // and the work order number is fetched synchronously.
            if (_dispatchWorkOrderId != null)
            {
                RelatedWorkOrderId = _dispatchWorkOrderId;
                var dispatchWorkOrder =  GetWorkOrder(new GetWorkOrderRequest
                { WorkOrderId = _dispatchWorkOrderId.Value, SkipSessionValidation = true });

                // A failed fetch leaves RelatedWorkOrderNumber unchanged and shows the error. The
                // rest of the defaults still load.
                if (dispatchWorkOrder.Success)
                    RelatedWorkOrderNumber = dispatchWorkOrder.WorkOrder.WorkOrderNumber.ToString();
                else
                    MessageBoxHelper.ShowError(dispatchWorkOrder.FailureInformation);
            }

            // Starts the async ship-to chain and then initializes the components. The chain's
            // callbacks run after this method has returned.
            LoadCustomerData();
            InitializeComponents();

            // Make sure that all records in the collection have the correct ShippingId
            if (ShipmentItems.Any())
                ShipmentItems.ForEach(itm => itm.ShipmentHeadId = Id);

        }

        /// <summary>
        /// Loads the freight rates.
        /// </summary>
        private void LoadFreightRates()
        {
            // Rates need both a real carrier and a contract head. A null or empty carrier, or a
            // null contract, leaves the current rates as they are.
            if (CarrierId == null || CarrierId == Guid.Empty ||
                ContractHeadId == null)
            {
                return;
            }

            AsyncWorker.Execute(() => GetFreightRatesByContract(new GetFreightRatesByContractRequest
            {
                ContractHeadId = ContractHeadId.Value,
                CarrierId = CarrierId
            }),
               response =>
               {
                   // The rates are cleared and refilled only on success, so a failed call keeps
                   // the previous rates on screen.
                   if (response.Success)
                   {
                       Rates.Clear();
                       foreach (var rate in response.Rates)
                       {
                           Rates.Add(rate);
                       }
                   }
                   else
                   {
                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }

               }, this);
        }

        /// <summary>
        /// Loads at Role Permissions
        /// </summary>
        private void LoadRolePermissions()
        {
            // Only these two roles are asked for. A role missing from the result leaves its flag
            // at its current value.
            var roleList = new List<int> { (int)RoleType.Unlock_Shipment, (int)RoleType.Edit_Ship_From };

            var rolesPermissions = Helper.LoadRolesPermissions(roleList);

            foreach (var rolePermission in rolesPermissions)
            {
                switch (rolePermission.RoleIdentifier)
                {
                    case (int)RoleType.Unlock_Shipment:
                        // Stores whether this user may unlock a shipment.
                        _canUnlockShipment = rolePermission.RolePermission;
                        break;
                    case (int)RoleType.Edit_Ship_From:
                        // Without the permission the edit control is hidden but keeps its layout
                        // space.
                        ShipFromEditVisibility = rolePermission.RolePermission ? Visibility.Visible : Visibility.Hidden;
                        _canEditShipFrom = rolePermission.RolePermission;
                        break;
                }
            }

            // Asks every action to re-check whether it can run, since the permission flags they
            // depend on have changed.
            InvalidateAllActions();
        }

        /// <summary>
        /// Loads at Ship From Data
        /// </summary>
        private void LoadShipFromData()
        {
            //Original Ships don't know where it's coming from
            if (ShipFromId == null)
            {
                return;
            }


            // Only active customers are requested, using the ship-from id checked above.
            AsyncWorker.Execute(() => GetCustomerListInformation(new GetCustomerListInformationRequest { Id = ShipFromId.Value, IsActiveOnly = true }),
                response =>
                {
                    if (response.Success)
                    {
                        ShipFromId = response.Customer.Id;
                        // Customers without a company name are shown as their first and last name
                        // joined by a space.
                        ShipFromCompany = string.IsNullOrEmpty(response.Customer.Company) ? response.Customer.FirstName + " " + response.Customer.LastName : response.Customer.Company;
                        ShipFromAddress1 = response.Customer.Address1;
                        ShipFromAddress2 = response.Customer.Address2;
                        ShipFromCity = response.Customer.City;
                        ShipFromState = response.Customer.State;
                        ShipFromZip = response.Customer.Zip;
                        ShipFromCountry = response.Customer.Country;
                        ShipFromCustomerNumber = response.Customer.CustomerNumber;

                        // The ship-from group notification is followed by NotifyChanged with an
                        // empty name, which WPF treats as a change to every property.
                        NotifyShipFrom();
                        NotifyChanged(string.Empty);

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                }, this);
        }

        /// <summary>
        /// Loads at Shipment
        /// </summary>
        /// <param name="id">Identifier</param>
        private void LoadShipment(Guid id)
        {
            // do we add the shipment and open for edit?
            if (id != Guid.Empty)
            {

                // An existing shipment is loaded asynchronously. The session is prepared inside
                // the work lambda, so it runs as part of the async work rather than before it.
                AsyncWorker.Execute(() =>
                {
                    var request = new GetShipmentForEditRequest { ShipmentId = id };
                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
                    return GetShipmentForEdit(request);
                },
                   response =>
                   {
                       if (response.Success)
                       {
                           // All mapping and follow-up loading for an existing shipment happens in
                           // LoadShipmentImplementation.
                           LoadShipmentImplementation(response);
                       }
                       else
                       {
                           // The service can set SuppressMessage to stop the error box, in which
                           // case a failed load shows nothing.
                           if (!response.SuppressMessage)
                               MessageBoxHelper.ShowError(response.FailureInformation);
                       }
                   }, this);
            }
            else
            {
                // An empty id means a new shipment, so defaults are set up without any service
                // call.
                LoadDefaults();
            }
        }

        /// <summary>
        /// Loads at Shipment Implementation
        /// </summary>
        /// <param name="shipment">Get Shipment Response</param>
        private void LoadShipmentImplementation(GetShipmentForEditResponse shipment)
        {
            // Marks the model as an already-saved shipment before its values are mapped in.
            _isSaved = true;

            // Mapper copies the shipment's fields onto this view model. The lines below split the
            // dates and set the derived flags.
            Mapper.Map(shipment.Shipment, this);

            // Each stored date fills both its Day and Time property, so the two pickers show the
            // same moment. A missing date leaves both unchanged.
            if (shipment.Shipment.DateDelivered.HasValue)
            {
                var dateDelivered = shipment.Shipment.DateDelivered.Value;
                TimeDelivered = dateDelivered;
                DayDelivered = dateDelivered;
            }

            if (shipment.Shipment.DateShipped.HasValue)
            {
                var dateShipped = shipment.Shipment.DateShipped.Value;
                TimeShipped = dateShipped;
                DayShipped = dateShipped;
            }

            if (shipment.Shipment.ManifestDate.HasValue)
            {
                var dateManifest = shipment.Shipment.ManifestDate.Value;
                TimeManifest = dateManifest;
                DayManifest = dateManifest;
            }

            // Remembers the packing list the shipment was saved with. PackListLookup passes it to
            // the lookup as the initial id.
            _intialPackingListId = shipment.Shipment.PackListHeadId;
            ShipmentType2 = shipment.Shipment.ShipmentType;
            // Editing is turned off for void shipments and for view-only mode. NotInvoiceView is
            // false only for billed shipments.
            EnabledView = (ShipmentStatus != ShipmentStatus.Void) && !_isViewOnly;
            NotInvoiceView = !(ShipmentStatus == ShipmentStatus.Billed);

            // Contract shipments with a material get the configured outbound contract text in
            // front of the material name.
            if (ShipmentType == ContractShipmentType.Contract && !string.IsNullOrEmpty(Material))
            {
                Material = Helper.GetTextOptionsText(TextBindingName.OutBoundTransactionContract) + " " + Material;
            }

            if (ShipmentType == ContractShipmentType.Item)
            {
                // Item shipments take the contract item from the first shipment line, or
                // Guid.Empty when there is no line. Balance weights are then recomputed.
                var shipmentItm = shipment.Shipment.ShipmentItems.FirstOrDefault();
                ContractItemId = shipmentItm == null ? Guid.Empty : shipmentItm.ContractItemId;
                SetBalanceWeights();
            }

            // we have gone to this screen to make a new shipment.
            if (_dispatchWorkOrderId != null)
            {
                // The dispatch work order is fetched synchronously here, and its number is read
                // without checking Success.
                RelatedWorkOrderId = _dispatchWorkOrderId;
                var dispatchWorkOrder = GetWorkOrder(new GetWorkOrderRequest
                { WorkOrderId = _dispatchWorkOrderId.Value, SkipSessionValidation = true });

                RelatedWorkOrderNumber = dispatchWorkOrder.WorkOrder.WorkOrderNumber.ToString();
            }

            // ShipmentDescriptionDisplay is raised by name, separately from the mapped properties.
            NotifyChanged("ShipmentDescriptionDisplay");

            // Components are initialized and actions re-checked before LoadCustomerData starts its
            // async chain.
            InitializeComponents();
            InvalidateAllActions();
            LoadCustomerData();
        }

        /// <summary>
        /// Loads at Ship To Data
        /// </summary>
        private void LoadShipToData()
        {

            // ShipToId is sent as it stands, whether or not it has been set yet.
            AsyncWorker.Execute(() => GetCustomerListInformation(new GetCustomerListInformationRequest { Id = ShipToId, IsActiveOnly = true }),
                 response =>
                 {
                     if (response.Success)
                     {
                         ShipToId = response.Customer.Id;
                         ShipToCompany = string.IsNullOrEmpty(response.Customer.Company) ? response.Customer.FirstName + " " + response.Customer.LastName : response.Customer.Company;
                         ShipToCustomerNumber = response.Customer.CustomerNumber;
                         // Without a chosen ship-to address the customer's main address fills the
                         // fields. A chosen address id is loaded through LoadAddress instead.
                         if (!ShipToAddressId.HasValue)
                         {
                             ShipToAddress1 = response.Customer.Address1;
                             ShipToAddress2 = response.Customer.Address2;
                             ShipToCity = response.Customer.City;
                             ShipToState = response.Customer.State;
                             ShipToZip = response.Customer.Zip;
                             ShipToCountry = response.Customer.Country;
                         }
                         else
                         {
                             LoadAddress(ShippingContactType.ShipTo, ShipToAddressId.Value);
                         }

                         // Only one follow-up runs. A carrier takes priority over ship-from, and
                         // when neither is set a single refresh of all properties ends the chain.
                         if (CarrierId != null)
                         {
                             LoadCarrierData();
                         }
                         else if (ShipFromId != null)
                         {
                             LoadShipFromData();
                         }
                         else
                         {
                             NotifyChanged(string.Empty);
                         }

                     }
                     else
                     {
                         MessageBoxHelper.ShowError(response.FailureInformation);
                     }


                 }, this);
        }


        #endregion

        #region edit


        /// <summary>
        /// Locks the shipment.
        /// </summary>
        /// <param name="shipmentId">The shipment identifier.</param>
        private void LockShipment(Guid shipmentId)
        {
            // Locking is passed straight to LockServices for the given shipment id.
            LockServices.LockShipment(shipmentId);
        }

        #endregion

        #region Lookups
        /// <summary>
        /// Looks up at a Work Order
        /// </summary>
        private void LookupWorkOrder()
        {

            // Opens the dispatch work-order lookup with no parameters. WorkOrderLookupClosed
            // handles the result when the view closes.
            Controller.Action(
                  "Dispatch", "WorkOrderLookupForShipment", null, new ViewResultEventSinks { ViewClosed = WorkOrderLookupClosed });

        }

        /// <summary>
        /// Materials the lookup.
        /// </summary>
        private void MaterialLookup()
        {
            // Item shipments pick a single contract item. Every other shipment type goes to the
            // packing-list lookup.
            if (ShipmentType == ContractShipmentType.Item)
            {
                ContractItemLookup();
            }
            else
            {
                PackListLookup();
            }

        }

        /// <summary>
        /// Notifies at Carrier
        /// </summary>
        private void NotifyCarrier()
        {
            // Raises change events for each carrier field and the combined city/state/zip display,
            // so bound views refresh after the carrier data changes.
            NotifyChanged("CarrierCompany");
            NotifyChanged("CarrierAddress1");
            NotifyChanged("CarrierAddress2");
            NotifyChanged("CarrierCity");
            NotifyChanged("CarrierState");
            NotifyChanged("CarrierZip");
            NotifyChanged("CarrierCountry");
            NotifyChanged("CarrierCustomerNumber");
            NotifyChanged("CarrierCityStateZipDisplay");
        }

        /// <summary>
        /// Notifies at Customer
        /// </summary>
        private void NotifyCustomer()
        {
            // _lookupType picks which address group to refresh. At most one of the three checks
            // matches, so a single group is raised.
            if (_lookupType == ShippingContactType.ShipFrom)
                NotifyShipFrom();

            if (_lookupType == ShippingContactType.ShipTo)
                NotifyShipTo();

            if (_lookupType == ShippingContactType.Carrier)
                NotifyCarrier();

        }

        /// <summary>
        /// Notifies at Ship From
        /// </summary>
        private void NotifyShipFrom()
        {
            // Refreshes the ship-from fields and their combined display. LoadShipFromData calls
            // this after filling the fields.
            NotifyChanged("ShipFromCompany");
            NotifyChanged("ShipFromAddress1");
            NotifyChanged("ShipFromAddress2");
            NotifyChanged("ShipFromCity");
            NotifyChanged("ShipFromState");
            NotifyChanged("ShipFromZip");
            NotifyChanged("ShipFromCountry");
            NotifyChanged("ShipFromCustomerNumber");
            NotifyChanged("ShipFromCityStateZipDisplay");
        }


        /// <summary>
        /// Notifies at Ship To
        /// </summary>
        private void NotifyShipTo()
        {
            // Same field set as the ship-from group, but for the ship-to fields.
            NotifyChanged("ShipToCompany");
            NotifyChanged("ShipToAddress1");
            NotifyChanged("ShipToAddress2");
            NotifyChanged("ShipToCity");
            NotifyChanged("ShipToState");
            NotifyChanged("ShipToZip");
            NotifyChanged("ShipToCountry");
            NotifyChanged("ShipToCustomerNumber");
            NotifyChanged("ShipToCityStateZipDisplay");
        }

        /// <summary>
        /// Closes at On Close
        /// </summary>
        private void OnClose()
        {
            // Without a session there is nothing to release. Otherwise the session's items are
            // processed with a final argument of 0, and the session is then cleared on the
            // service.
            if (CurrentSession != null)
            {
                var request = new SaveShipmentRequest();
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0);
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
            }

        }

        /// <summary>
        /// On Freight Rate Created
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">Arguments</param>
        private void OnFreightRateCreated(object sender, ValueArgs<decimal> args)
        {
            // Writes the new freight rate value to the shipment head as its freight cost, using
            // the current shipment Id.
            AsyncWorker.Execute(() => UpdateShipmentHeadFreightCost(new UpdateShipmentHeadFreightCostRequest
            {
                ShipmentHeadId = Id,
                FreightCost = args.Value

            }), response =>
            {
                // Failures go to the status bar rather than a message box, and success gives no
                // feedback.
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation,
                            ApplicationStatus.Error);

                }
            });
        }

        /// <summary>
        /// Looks up at a Pack List
        /// </summary>
        private void PackListLookup()
        {
            // GetPackListClosed receives the chosen packing list when the lookup view closes.
            var viewResults = new ViewResultEventSinks();
            viewResults.ViewClosed = GetPackListClosed;

            var contractId = ContractHeadId;
            // Missing ids are sent as Guid.Empty so the lookup always gets a value. The initial id
            // is the one saved with the shipment, and the current id is the one selected now.
            var intialPackListId = _intialPackingListId ?? Guid.Empty;
            var currentPackListId = PackListHeadId ?? Guid.Empty;
            var unitOfMeasure = UnitOfMeasure;

            // The contract, unit of measure and both packing-list ids go to the Shipping
            // PackingListList view as one anonymous object.
            FenlaRaController.Action(
                "Shipping",
                "PackingListList",
                new { ContractId = contractId, UnitOfMeasure = unitOfMeasure, IntialPackListId = intialPackListId, CurrentPackListId = currentPackListId },
                viewResults,
                this);
        }


        #endregion
    }
}
