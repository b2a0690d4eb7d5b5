/*
 * Loads an edit-contract screen's data through a fixed chain of asynchronous server calls, and
 * hands billable shipments off for invoicing. LoadComboLists fills the lookup lists and picks
 * defaults, then starts LoadInventory, whose success callback starts LoadData. LoadData either
 * fetches an existing contract and maps its items, notes, freight rates, invoices, shipments and
 * pack lists before recalculating totals, or goes straight to LoadCustomerData. LoadCustomerData
 * fills the ship-to and bill-to names and addresses, calling LoadAddress when a stored address id
 * exists. Each step starts only in the previous step's success callback, so a failure shows an
 * error and stops the chain there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public partial class EditContractViewModel : IdentifiableViewModel
    {
        #region Methods.

        /// <summary>
        /// Invoices all ShipmentHeadDataModels in the shipment list where BillNow = true.
        /// </summary>
        private void InvoiceShipmentImplementation(Guid selectedCurrencyId, List<InvoiceTaxInformation> taxes)
        {
            // Builds a new invoice header with a fresh id for the bill-to customer, covering only
            // shipments flagged BillNow; with three shipments of which two have BillNow set,
            // ShipmentIds holds those two ids. The contract number is carried as the origination
            // document number, and Printed starts false.
            var invoice = new InvoiceInformation
                              {
                                  Id = Guid.NewGuid(),
                                  CustomerId = ContractHeadData.BillToId,
                                  ShipmentIds = ContractHeadData.ShipmentsDataList.Where(shp => shp.BillNow).Select(shp => shp.Id).ToList(),
                                  YardId = YardOptions.YardId,
                                  CurrencyId = selectedCurrencyId,
                                  DateCreated = DateTime.Now,
                                  InvoiceDate = DateTime.Now,
                                  Printed = false,
                                  Taxes = taxes,
                                  OriginationDocumentNumber = ContractHeadData.ContractNumber,
                              };


            // Each tax line is stamped with the new invoice id so the taxes belong to this header;
            // taxes must not be null, since ForEach is called on it directly.
            invoice.Taxes.ForEach(tx => { tx.InvoiceHeadId = invoice.Id; });

            // Opens the Shipping/PrintInvoice action with the invoice and the contract's
            // InvoiceOnMillOn setting, and RefreshContract is called when that view closes.
            Controller.Action("Shipping", "PrintInvoice",
                              new
                              {
                                  invoice,
                                  ContractHeadData.InvoiceOnMillOn
                              },
                              new ViewResultEventSinks
                                  {
                                      ViewClosed = (o, e) => { RefreshContract(); }
                                  });
        }

        /// <summary>
        /// Creates the invoice for all ShipmentHeadDataModels in the shipment list where BillNow = true.
        /// </summary>
        private void InvoiceShipments()
        {
            // Delegates the work to CreateInvoiceImplementation.
            CreateInvoiceImplementation();
        }

        /// <summary>
        /// Loads address information by type (ship to, or bill to) using shipping contact id.
        /// </summary>
        /// <param name="customerType">Customer contact type.</param>
        /// <param name="id">The id of the shipping contact.</param>
        private void LoadAddress(ShippingContactType customerType, Guid id)
        {
            // Fetches the address by id in the background. The callback writes it into either the
            // ship-to or the bill-to fields of ContractHeadData, and any contact type other than
            // ShipTo is treated as bill-to.
            AsyncWorker.Execute(() => GetCustomerAddress(new GetCustomerAddressRequest { Id = id }),
                                response =>
                                    {
                                        // On failure the error is shown and no address field is
                                        // touched.
                                        if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); return; }

                                        if (customerType == ShippingContactType.ShipTo)
                                        {
                                            // Company is copied only when it is not the empty
                                            // string, so a blank company on the stored address
                                            // keeps the name already on the contract; a null
                                            // company is still copied.
                                            if (response.Address.Company != string.Empty) { ContractHeadData.ShipToCompany = response.Address.Company; }
                                            ContractHeadData.ShipToAddress1 = response.Address.Address1;
                                            ContractHeadData.ShipToAddress2 = response.Address.Address2;
                                            ContractHeadData.ShipToCity = response.Address.City;
                                            ContractHeadData.ShipToState = response.Address.State;
                                            ContractHeadData.ShipToZip = response.Address.Zip;
                                            ContractHeadData.ShipToCountry = response.Address.Country;
                                        }
                                        else
                                        {
                                            // Same rule as the ship-to branch: an empty company
                                            // string leaves the existing bill-to company in place.
                                            if (response.Address.Company != string.Empty)
                                            {
                                                ContractHeadData.BillToCompany = response.Address.Company;
                                            }
                                            ContractHeadData.BillToAddress1 = response.Address.Address1;
                                            ContractHeadData.BillToAddress2 = response.Address.Address2;
                                            ContractHeadData.BillToCity = response.Address.City;
                                            ContractHeadData.BillToState = response.Address.State;
                                            ContractHeadData.BillToZip = response.Address.Zip;
                                            ContractHeadData.BillToCountry = response.Address.Country;
                                        }

                                        // An empty property name raises change notification for
                                        // every property, so all bound address fields refresh at
                                        // once.
                                        NotifyChanged(string.Empty);
                                    },
                                this);
        }

        /// <summary>
        /// Loads the contract's combo lists from the middle tier.
        /// </summary>
        private void LoadComboLists()
        {
            // Requests units, payment terms, currencies and six user-defined lists in one call.
            // The callback copies each result into its bound combo list, then sets defaults and
            // continues to yard and inventory loading.
            AsyncWorker.Execute(() => GetContractComboLists(new GetContractComboListsRequest
                                                            {
                                                                IncludeUnits = true,
                                                                IncludePaymentTerms = true,
                                                                IncludeCurrency = true,
                                                                RequestList = new List<UserDefinedType>
                                                                              {
                                                                                  UserDefinedType.ContractType,
                                                                                  UserDefinedType.ShipVia,
                                                                                  UserDefinedType.BillOfLadingName,
                                                                                  UserDefinedType.FreightOnBoard,
                                                                                  UserDefinedType.FreightTerms,
                                                                                  UserDefinedType.ContactType
                                                                              }
                                                            }),
                                response =>
                                    {
                                        // On failure nothing is added, and the later loads (yards,
                                        // inventory, contract, customer) never start.
                                        if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); return; }

                                        // Each list is appended to without being cleared first, so
                                        // a second call would add the same entries again.
                                        foreach (var ct in response.ContractTypes)
                                        {
                                            ContractTypeList.Add(new UserDefinedComboListViewModel
                                                                     {
                                                                         Id = ct.Id,
                                                                         CodeValue = ct.CodeValue,
                                                                     });
                                        }

                                        foreach (var sv in response.ShipViaTypes)
                                        {
                                            ShipViaList.Add(new UserDefinedComboListViewModel
                                                                     {
                                                                         Id = sv.Id,
                                                                         CodeValue = sv.CodeValue,
                                                                     });
                                        }

                                        // Units go into ContractHeadData's own list rather than a
                                        // view model list, and use the unit's Code as the display
                                        // value.
                                        foreach (var unit in response.CommodityUnits)
                                        {
                                            ContractHeadData.CommodityUnitList.Add(new UserDefinedComboListViewModel
                                            {
                                                Id = unit.Id,
                                                CodeValue = unit.Code
                                            });
                                        }

                                        foreach (var bl in response.BillOfLadingTypes)
                                        {
                                            BillOfLadingList.Add(new UserDefinedComboListViewModel
                                                                     {
                                                                         Id = bl.Id,
                                                                         CodeValue = bl.CodeValue,
                                                                     });
                                        }

                                        foreach (var fob in response.FreightOnBoardTypes)
                                        {
                                            FreightOnBoardList.Add(new UserDefinedComboListViewModel
                                                                       {
                                                                           Id = fob.Id,
                                                                           CodeValue = fob.CodeValue,
                                                                       });
                                        }

                                        foreach (var freterms in response.FreightTerms)
                                        {
                                            FreightTermsList.Add(new UserDefinedComboListViewModel
                                                                     {
                                                                         Id = freterms.Id,
                                                                         CodeValue = freterms.CodeValue,
                                                                     });
                                        }


                                        // Payment terms show their Name, while currencies and
                                        // units show their Code.
                                        foreach (var pt in response.PaymentTerms)
                                        {
                                            PaymentTermsList.Add(new UserDefinedComboListViewModel
                                                                     {
                                                                         Id = pt.Id,
                                                                         CodeValue = pt.Name,
                                                                     });
                                        }

                                        foreach (var cr in response.CurrencyList)
                                        {
                                            CurrencyList.Add(new UserDefinedComboListViewModel
                                                                 {
                                                                     Id = cr.Id,
                                                                     CodeValue = cr.Code,
                                                                 });
                                        }

                                        // The broker list is built from the response's Traders.
                                        foreach (var broker in response.Traders)
                                        {
                                            BrokerList.Add(new UserDefinedComboListViewModel
                                                                     {
                                                                         Id = broker.Id,
                                                                         CodeValue = broker.CodeValue,
                                                                     });
                                        }

                                        // The status and tag-print-option lists come from enums,
                                        // not from the server.
                                        ContractStatusList = EnumSupport.GetEnumForBinding<ContractStatus>();

                                        InventoryTagPrintOptionTypeList = EnumSupport.GetEnumForBinding<InventoryTagPrintOptionType>();

                                        // The default unit is the one whose code equals the string
                                        // form of the yard's DefaultScaleWeight; with no match
                                        // SelectedUnit is null. For an existing contract,
                                        // LoadData(response) later replaces this choice.
                                        ContractHeadData.SelectedUnit = ContractHeadData.CommodityUnitList.FirstOrDefault(
                                            nt => nt.CodeValue == YardOptions.DefaultScaleWeight.ToString());

                                        // The first payment term and the first contract type
                                        // become the defaults, and an empty list leaves its id
                                        // unchanged. For a new contract, LoadCustomerData may
                                        // later replace the payment term with the customer's own.
                                        var paymentTerm = PaymentTermsList.FirstOrDefault();
                                        if (paymentTerm != null)
                                        {
                                            ContractHeadData.PaymentTermsId = paymentTerm.Id;
                                        }

                                        var contractType = ContractTypeList.FirstOrDefault();
                                        if (contractType != null)
                                        {
                                            ContractHeadData.ContractTypeBasedOnCommodityUdlvId = contractType.Id;
                                        }

                                        // MultiYardOn is read here and again in LoadInventory, so
                                        // LoadMultiYardLicense must already have set it for the
                                        // yard list and the inventory yard filter to match the
                                        // license.
                                        if (MultiYardOn) { LoadYardList(); }

                                        // Inventory loads only after the combo lists, so the
                                        // default unit and lookup lists exist before any contract
                                        // is mapped.
                                        LoadInventory();
                                    },
                                this);
        }

        /// <summary>
        /// Loads contract freight rates into the underlying data model.
        /// </summary>
        /// <param name="freightRates">The list of contract freight rates.</param>
        private void LoadContractFreightRates(IEnumerable<FreightRateExpandedInformation> freightRates)
        {
            // Any error is rethrown, wrapped in a message naming freight rates; LoadData(response)
            // catches it, logs it and closes the view.
            try
            {
                // Rates are added in BeginDate order, earliest first. Each data model is tied to
                // ContractHeadData and gets null as its second argument.
                foreach (var freightRate in freightRates.OrderBy(itm => itm.BeginDate))
                {
                    var freightRateDataModel = new FreightRateDataModel(ContractHeadData, null);

                    Mapper.Map(freightRate, freightRateDataModel);

                    ContractHeadData.FreightRateList.Add(freightRateDataModel);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while loading the contract freight rates.", ex);
            }
        }

        /// <summary>
        /// Loads contract items into the underlying data model.
        /// </summary>
        /// <param name="items">The list of contract items.</param>
        private void LoadContractItems(IEnumerable<ContractItemInformation> items)
        {
            try
            {
                // Items are added in Sequence order, so the list follows the stored item order
                // whatever order the server returned.
                foreach (var item in items.OrderBy(itm => itm.Sequence))
                {
                    // IsSaved marks the loaded item as already persisted.
                    var contractItemDataModel = new ContractItemDataModel(ContractHeadData) { IsSaved = true };

                    // Inventory and unit are picked by id from the item's own lists before
                    // mapping; an id with no match gives null rather than an error.
                    contractItemDataModel.SelectedInventory =
                        contractItemDataModel.InventoryList.FirstOrDefault(itm => itm.Id == item.InventoryId);

                    contractItemDataModel.SelectedUnit =
                        contractItemDataModel.CommodityUnitList.FirstOrDefault(itm => itm.Id == item.UnitOfMeasureId);

                    // Mapper.Map then copies the server item's values onto the data model.
                    Mapper.Map(item, contractItemDataModel);

                    ContractHeadData.ContractItems.Add(contractItemDataModel);
                }
            }
            catch (Exception ex)
            {
                // The wrapped error reaches the catch in LoadData(response), which ends the load.
                throw new Exception("An error occured while loading the contract items.", ex);
            }
        }

        /// <summary>
        /// Loads contract notes into the underlying model.
        /// </summary>
        /// <param name="notes">The list of contract notes.</param>
        private void LoadContractNotes(IEnumerable<ContractNotesInformation> notes)
        {
            try
            {
                // Notes are ordered alphabetically by Name.
                foreach (var note in notes.OrderBy(itm => itm.Name))
                {
                    var contractNotesDataModel = new ContractNotesDataModel(ContractHeadData);

                    Mapper.Map(note, contractNotesDataModel);

                    ContractHeadData.ContractNotes.Add(contractNotesDataModel);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while loading the contract notes.", ex);
            }
        }

        /// <summary>
        /// Loads the contract tab items for displaying the TabControl.
        /// </summary>
        private void LoadContractTabItems()
        {
            // Builds the eight tabs in display order, each with a label and the name of a brush
            // resource.
            ContractTabItems = new System.Collections.ObjectModel.ObservableCollection<ContractTabItem>
                                   {
                                       new ContractTabItem{ ContractTabType = ContractTabType.General,   Text1 = Labels.GeneralLabel,   Brush = "ContractBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.Materials,   Text1 = Labels.MaterialsLabel,   Brush = "MaterialsBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.Freight,   Text1 = Labels.FreightLabel,   Brush = "FreightBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.Notes,   Text1 = Labels.NotesLabel,   Brush = "NotesBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.Position,   Text1 = Labels.PositionLabel,   Brush = "PositionBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.Shipments,  Text1 = Labels.ShipmentsLabel,  Brush = "ShipmentsBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.PackLists,   Text1 = Labels.PackListsLabel,   Brush = "PackListBrush" },
                                       new ContractTabItem{ ContractTabType = ContractTabType.Invoices,   Text1 = Labels.InvoicesLabel,   Brush = "InvoiceBrush" },
                                   };

            // General is always in the list built above, so First cannot throw here; it becomes
            // the selected tab.
            SelectedContractTabItem = ContractTabItems.First(t => t.ContractTabType == ContractTabType.General);
        }

        /// <summary>
        /// Loads customer data via the ship to customer.
        /// </summary>
        private void LoadCustomerData()
        {
            // Looks up the ship-to customer together with its bill-to information. ShipToId must
            // be set before this runs; for an existing contract it comes from the mapped contract.
            AsyncWorker.Execute(() => GetCustomerListInformation(new GetCustomerListInformationRequest
                                                                     {
                                                                         Id = ContractHeadData.ShipToId,
                                                                         IsActiveOnly = true,
                                                                         IncludeBillToInformation = true
                                                                     }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            var updateServerShippingContacts = false;

                                            // The ship-to id is written back from the response.
                                            ContractHeadData.ShipToId = response.Customer.Id;

                                            // A customer without a company name is shown as first
                                            // and last name joined by a space, so an empty Company
                                            // with first name X and last name Y gives "X Y".
                                            ContractHeadData.ShipToCompany = String.IsNullOrEmpty(response.Customer.Company)
                                                                                 ? response.Customer.FirstName + " " + response.Customer.LastName
                                                                                 : response.Customer.Company;

                                            ContractHeadData.ShipToCustomerNumber = response.Customer.CustomerNumber;

                                            // The customer's payment terms are used only when the
                                            // contract has none yet. LoadComboLists sets the first
                                            // list entry when one exists, so for a new contract
                                            // this branch runs only when that list was empty.
                                            if (ContractHeadData.PaymentTermsId == Guid.Empty)
                                            {
                                                if (response.Customer.PaymentTermsId.HasValue) //Default payment terms.
                                                {
                                                    ContractHeadData.PaymentTermsId = response.Customer.PaymentTermsId.Value;
                                                }
                                            }

                                            // Without a stored ship-to address id, the customer's
                                            // main address is copied and a refresh is flagged.
                                            // With an id, LoadAddress fetches that address
                                            // asynchronously and raises its own refresh.
                                            if (!ContractHeadData.ShipToAddressId.HasValue)
                                            {
                                                ContractHeadData.ShipToAddress1 = response.Customer.Address1;
                                                ContractHeadData.ShipToAddress2 = response.Customer.Address2;
                                                ContractHeadData.ShipToCity = response.Customer.City;
                                                ContractHeadData.ShipToState = response.Customer.State;
                                                ContractHeadData.ShipToZip = response.Customer.Zip;
                                                ContractHeadData.ShipToCountry = response.Customer.Country;
                                                updateServerShippingContacts = true;
                                            }
                                            else
                                            {
                                                LoadAddress(ShippingContactType.ShipTo, ContractHeadData.ShipToAddressId.Value);
                                            }

                                            var billToIsDefaultPaymentTerms = false;
                                            // A contract with no bill-to takes the bill-to
                                            // returned with the ship-to customer, and only in that
                                            // case are the payment terms reset below.
                                            if (ContractHeadData.BillToId == Guid.Empty)
                                            {
                                                ContractHeadData.BillToId = response.BillToCustomer.Id;
                                                billToIsDefaultPaymentTerms = true;
                                            }

                                            // The bill-to details come from
                                            // Helper.GetCustomerListInfo for whichever bill-to id
                                            // is now set: the contract's own or the one just
                                            // assigned.
                                            var billToCustomer = Helper.GetCustomerListInfo(ContractHeadData.BillToId);

                                            // Here the ship-to customer's PaymentTermsId replaces
                                            // the current value when present. For a new contract,
                                            // LoadComboLists set the first term and the Guid.Empty
                                            // check above was skipped. BillToId was empty, so the
                                            // flag is true, and a customer term T replaces the
                                            // first term with T; a customer without terms keeps
                                            // it.
                                            if (billToIsDefaultPaymentTerms)
                                            {
                                                ContractHeadData.PaymentTermsId = !response.Customer.PaymentTermsId.HasValue 
                                                                                      ? ContractHeadData.PaymentTermsId 
                                                                                      : response.Customer.PaymentTermsId.Value; 
                                            }

                                            // Same naming rule as for the ship-to company: first
                                            // and last name are used when the bill-to customer has
                                            // no company.
                                            ContractHeadData.BillToCompany = String.IsNullOrEmpty(billToCustomer.Company)
                                                                                 ? billToCustomer.FirstName + " " + billToCustomer.LastName
                                                                                 : billToCustomer.Company;

                                            ContractHeadData.BillToCustomerNumber = billToCustomer.CustomerNumber;

                                            // Same address rule as for ship-to: copy the bill-to
                                            // customer's address directly, or fetch the stored
                                            // address through LoadAddress.
                                            if (!ContractHeadData.BillToAddressId.HasValue)
                                            {
                                                ContractHeadData.BillToAddress1 = billToCustomer.Address1;
                                                ContractHeadData.BillToAddress2 = billToCustomer.Address2;
                                                ContractHeadData.BillToCity = billToCustomer.City;
                                                ContractHeadData.BillToState = billToCustomer.State;
                                                ContractHeadData.BillToZip = billToCustomer.Zip;
                                                ContractHeadData.BillToCountry = billToCustomer.Country;
                                                updateServerShippingContacts = true;
                                            }
                                            else
                                            {
                                                LoadAddress(ShippingContactType.BillTo, ContractHeadData.BillToAddressId.Value);
                                            }

                                            // A completed contract is loaded with editing turned
                                            // off.
                                            if (ContractHeadData.ContractStatus == ContractStatus.Completed) { ContractEditingEnabled = false; }

                                            // A single full refresh covers the fields copied
                                            // directly; addresses loaded through LoadAddress
                                            // notify separately when their calls return.
                                            if (updateServerShippingContacts) { NotifyChanged(string.Empty); }
                                        }
                                        else
                                        {
                                            // On failure none of the customer fields change.
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    },
                                this);
        }

        /// <summary>
        /// Loads data (if applicable) for the view model.
        /// </summary>
        private void LoadData()
        {
            // Is running in edit mode?
            if (_contractId != Guid.Empty)
            {
                // Edit mode fetches the contract with the processed session. On success
                // LoadData(response) maps it and then continues to LoadCustomerData itself.
                AsyncWorker.Execute(
                                    () => GetContract(new GetContractRequest
                                                          {
                                                              Id = _contractId,
                                                              CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
                                                          }),
                                    response =>
                                        {
                                            if (response.Success)
                                            {
                                                LoadData(response);
                                            }
                                            else
                                            {
                                                // A failure flagged SuppressMessage ends silently;
                                                // in either failure case the customer data is not
                                                // loaded.
                                                if (!response.SuppressMessage)
                                                {
                                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                                }
                                            }
                                        }, this);
            }
            else
            {
                // A new contract has nothing to fetch, so only the customer data is loaded.
                LoadCustomerData();
            }
        }

        /// <summary>
        /// Loads data (if applicable) for the view model from the contract.
        /// </summary>
        /// <param name="response">The response from the server containing the contract data.</param>
        private void LoadData(GetContractResponse response)
        {
            // Any exception from the mapping or the Load helpers lands in the catch below. The
            // catch logs it, shows its message in the status bar and closes the view for this
            // model.
            try
            {
                // Map the contract information to the underlying model.
                Mapper.Map(response.Contract, ContractHeadData);

                // The unit is reselected by the mapped UnitOfMeasureId, replacing the default from
                // LoadComboLists; with no match it is null.
                ContractHeadData.SelectedUnit = ContractHeadData.CommodityUnitList.FirstOrDefault(unit => unit.Id == ContractHeadData.UnitOfMeasureId);

                // Marks the contract header as already saved.
                ContractHeadData.IsSaved = true;

                LoadContractItems(response.Contract.ContractItems);

                LoadContractNotes(response.Contract.ContractNotes);

                LoadContractFreightRates(response.Contract.FreightRates);

                LoadInvoices(response.Invoices);

                LoadShipments(response.Shipments);

                LoadPackLists(response.PackLists);

                // Shipment item amounts are adjusted only after invoices, shipments and pack lists
                // have all been loaded.
                AdjustShipmentItemExtendedAmounts();

                //Calculate each Estimated Gross Margin value.
                foreach (var item in ContractHeadData.ContractItems) item.CalculateDefaults();

                // Calculate the contract totals.
                ContractHeadData.CalculateTotals();

                // The currency factor is applied to invoices after the totals have been
                // calculated, using the full response.
                ApplyCurrencyFactorToInvoices(response);

                // Actions are revalidated once all data is in place, so command states reflect the
                // loaded contract.
                InvalidateAllActions();

                // Customer data loads last, so it uses the ship-to and bill-to ids from the mapped
                // contract.
                LoadCustomerData();
            }
            catch (Exception error)
            {
                // Errors wrapped by the Load helpers arrive here with their specific message,
                // which is what the status bar shows.
                LoggingMediator.Log(error);
                StatusMessageHelper.Show(error.Message, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Loads inventory from middle tier.
        /// </summary>
        private void LoadInventory()
        {
            // The list is cleared first, so a repeat call replaces the inventory rather than
            // duplicating it.
            ContractHeadData.InventoryList.Clear();

            // With multi-yard on, the request sends an empty yard list; otherwise it names only
            // the current yard's id.
            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest
                                                                                {
                                                                                    ActiveOnly = true,
                                                                                    Yards =  MultiYardOn ? new List<Guid>() : new List<Guid>{YardOptions.YardId}
                                                                                }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            foreach (var invItm in response.InventoryItems)
                                            {
                                                // PriceUnitOfMeasure and DefaultUnitOfMeasure both
                                                // take the item's default unit, and the print
                                                // description becomes the display name.
                                                var inv = new InventoryQuickListDataModel
                                                              {
                                                                  Id = invItm.Id,
                                                                  InventoryName = invItm.PrintDescription,
                                                                  YardId = invItm.YardId,
                                                                  Code = invItm.Code,
                                                                  CumulativeLoose = invItm.CumulativeLoose,
                                                                  Price = invItm.Price,
                                                                  PriceUnitOfMeasure = invItm.DefaultUnitOfMeasure,
                                                                  DefaultUnitOfMeasure = invItm.DefaultUnitOfMeasure,
                                                                  AverageCost = invItm.AverageCost,
                                                                  TotalAvailable = invItm.TotalAvailable,
                                                                  TotalOnHand = invItm.TotalOnHand,
                                                                  PriceUomId = invItm.PriceUomId
                                                              };

                                                ContractHeadData.InventoryList.Add(inv);
                                            }

                                            // Only a successful inventory load continues to the
                                            // contract or customer load; a failure shows the error
                                            // and stops the chain.
                                            LoadData();
                                        }
                                        else
                                        {
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    },
                                this);
        }

        /// <summary>
        /// Loads invoices into the underlying model.
        /// </summary>
        /// <param name="invoices">The list of contract invoices.</param>
        private void LoadInvoices(IEnumerable<InvoiceInformation> invoices)
        {
            try
            {
                // Invoices are added in InvoiceNumber order.
                foreach (var invoice in invoices.OrderBy(itm => itm.InvoiceNumber))
                {
                    var invoiceDataModel = new InvoiceDataModel();
                    Mapper.Map(invoice, invoiceDataModel);
                    // ConvertedAmountDue keeps the mapped amount due rounded to two places, taken
                    // before AmountDue itself is rescaled below, so this line must stay first.
                    invoiceDataModel.ConvertedAmountDue = Math.Round(invoiceDataModel.AmountDue, 2, MidpointRounding.AwayFromZero);
                    // Amounts are multiplied by the reciprocal of CurrencyFactor and rounded half
                    // away from zero. An amount due of 125.00 with factor 1.25 leaves
                    // ConvertedAmountDue at 125.00 and sets AmountDue to 100.00. A factor of zero
                    // throws DivideByZeroException, which is wrapped below.
                    invoiceDataModel.MerchandiseAmount = Math.Round(invoiceDataModel.MerchandiseAmount * (decimal.One / invoiceDataModel.CurrencyFactor),
                                                                    2,
                                                                    MidpointRounding.AwayFromZero);
                    // A null adjustment is treated as zero and so becomes 0.00.
                    invoiceDataModel.AdjustmentAmount = Math.Round((invoiceDataModel.AdjustmentAmount ?? decimal.Zero) * (decimal.One / invoiceDataModel.CurrencyFactor),
                                                                   2,
                                                                   MidpointRounding.AwayFromZero);
                    invoiceDataModel.AmountDue = Math.Round(invoiceDataModel.AmountDue * (decimal.One / invoiceDataModel.CurrencyFactor),
                                                           2,
                                                           MidpointRounding.AwayFromZero);
                    ContractHeadData.FullInvoiceList.Add(invoiceDataModel);
                    // The filtered invoice view is refreshed after every added invoice, not once
                    // at the end.
                    ContractHeadData.FilterInvoices();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while loading the contract invoices.", ex);
            }
        }

        /// <summary>
        /// Checks to see if the user has an active multi-yard license.
        /// </summary>
        private void LoadMultiYardLicense()
        {
            // Looks up the multi-yard entry among the yard's licenses; FirstOrDefault gives null
            // when there is none.
            var license = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);

            // A missing entry, or one without HasLicense, turns multi-yard off and hides its
            // controls; otherwise multi-yard is turned on and shown.
            if (license == null || !license.HasLicense)
            {
                MultiYardOn = false;
                MultiYardVisibility = Visibility.Collapsed;
            }
            else if (license.HasLicense)
            {
                MultiYardOn = true;
                MultiYardVisibility = Visibility.Visible;
            }

            // Only MultiYardVisibility is announced here; MultiYardOn is read later by
            // LoadComboLists and LoadInventory.
            NotifyChanged("MultiYardVisibility");
        }
        #endregion
    }
}
