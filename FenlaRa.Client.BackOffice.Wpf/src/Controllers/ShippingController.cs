/*
 * Maps each shipping back-office action (contracts, bookings, shipments, packing lists,
 * containers, freight rates, transfers and several picker dialogs) to a view model built from the
 * action's arguments. It then hands that model to the base Controller's View or ViewModal. The
 * controller has no fields, and every action builds a fresh view model, so everything a screen
 * needs must arrive as arguments. Actions that pass an explicit view name reuse one view across
 * several entry points and sometimes across different view-model types. The numbered and
 * overloaded variants differ only in which constructor overload and argument slots they fill.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Many actions share a name and differ only in parameters: ContractList, BookingLookup,
    /// EditContract, ShipmentLookup, SelectContractItem, PackingListList, ShipmentPrinting,
    /// AddFreightRate and TransferSummary. Which one runs is settled by the types of the arguments
    /// the caller supplies.
    /// </summary>
    public class ShippingController : Controller
    {
        #region Contract view actions

        public ActionResult ContractList()
        {
            // Uses the (bool, decimal) constructor with false and 0m. ContractListModal2 and
            // ContractListModal4 use the same constructor with true, so only the flag and the
            // weight differ between them.
            return View(new ContractListViewModel(false, 0m), false);
        }

        public ActionResult ContractList(Guid customerId)
        {
            // Uses the (Guid, bool) constructor, the same one ContractListModal3 calls with true.
            return View(new ContractListViewModel(customerId, false), false);
        }

        public ActionResult ContractListModal(Guid customerId, UserDefinedListValueInformation booking)
        {
            // Puts the booking in the third slot of the customer-based constructor.
            // ContractListModal5 and AddShipmentFromDispatchWorkOrder pass null there instead.
            return ViewModal("ContractList", new ContractListViewModel(customerId, true, booking) { });
        }

        public ActionResult ContractListModal2()
        {
            return ViewModal("ContractList", new ContractListViewModel(true, 0m));
        }

        public ActionResult ContractListModal3(Guid customerId)
        {
            return ViewModal("ContractList", new ContractListViewModel(customerId, true));
        }

        public ActionResult ContractListModal4(decimal containerWeight)
        {
            // Example: ContractListModal4(1500m) builds ContractListViewModel(true, 1500m), which
            // is the ContractListModal2 call with a real weight in place of 0m.
            return ViewModal("ContractList", new ContractListViewModel(true, containerWeight));
        }

        public ActionResult ContractListModal5(Guid customerId, decimal containerWeight)
        {
            // Fills the weight slot but leaves booking null, so a caller cannot give both a
            // booking and a weight through these actions.
            return ViewModal("ContractList", new ContractListViewModel(customerId, true, null, containerWeight));
        }

        public ActionResult AddShipmentFromDispatchWorkOrder(Guid customerId, Guid dispatchWorkOrderId)
        {
            // Fills a fifth slot with the dispatch work order id, while the weight goes in as 0m
            // and the booking as null.
            return ViewModal("ContractList", new ContractListViewModel(customerId, true, null, 0m, dispatchWorkOrderId));
        }

        /// <summary>
        /// This action method will get a list of contracts for a given document nbr.
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult ContractListByDocumentNbr()
        {
            // Both ContractListByDocumentNbr actions pass true to the view model. For this list
            // the flag does not follow the non-modal/modal split that ContractList uses
            // (false/true).
            return View(new ContractListByDocumentNbrViewModel(true), false);
        }

        public ActionResult ContractListByDocumentNbrModal()
        {
            return ViewModal("ContractListByDocumentNbr", new ContractListByDocumentNbrViewModel(true));
        }
        #endregion

        #region Booking view actions

        /// <summary>
        /// This action method will get a list of bookings.
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult BookingList()
        {
            return View(new BookingListViewModel(), false);
        }
        #endregion

        #region Booking properties

        /// <summary>
        /// This action method will get a booking modal form.
        /// </summary>
        /// <returns></returns>
        public ActionResult BookingLookup(Guid yardId, bool canAddEdit = true)
        {
            // canAddEdit defaults to true, so callers must pass false explicitly to get a lookup
            // without that capability. The "BookingList" view is also used by
            // BookingListViewModel, so changes to that view affect both model types.
            return ViewModal("BookingList", new BookingLookupViewModel(yardId, canAddEdit));
        }
        public ActionResult BookingLookup()
        {
            return ViewModal("BookingList", new BookingLookupViewModel());
        }

        public ActionResult AddBooking()
        {
            // Shares the EditBooking view and EditBookingViewModel with EditBooking. It passes
            // Guid.Empty in the id slot that EditBooking fills with the caller's id.
            return View("EditBooking", new EditBookingViewModel(Guid.Empty), ViewLevel.Normal, false);
        }

        public ActionResult EditBooking(Guid id)
        {
            return View(new EditBookingViewModel(id), false);
        }

        #endregion

        #region Contract properties

        /// <summary>
        /// This action method will add a new contract
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult AddContract(Guid selectedCustomerId)
        {
            // Same add/edit pairing as bookings: Guid.Empty in the id slot, and the selected
            // customer passed through unchanged.
            return View("EditContract", new EditContractViewModel(Guid.Empty, selectedCustomerId), ViewLevel.Normal, false);
        }

        /// <summary>
        /// This action method will edit an existing contract
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult EditContract(Guid id, Guid selectedCustomerId)
        {
            return View(new EditContractViewModel(id, selectedCustomerId), false);
        }
        public ActionResult EditContract(Guid id)
        {
            // Passes null for the customer, so EditContractViewModel's second parameter must
            // accept null. The two-argument overload above supplies a real customer id.
            return View(new EditContractViewModel(id, null), false);
        }

        #endregion

        #region Shipments properties

        /// <summary>
        /// This action method will add a new shipment to a given contract.
        /// </summary>
        /// <param name="contractId">Identifier of contract header record.</param>
        /// <returns>Returns an ActionResult object.</returns>
        public ActionResult AddShipment(Guid contractId)
        {
            // Calls the same two-Guid constructor that EditShipmentModal uses. Only the id slot
            // differs: Guid.Empty here, an existing id there.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId));
        }

        /// <summary>
        /// This action method will edit a shipment.
        /// </summary>
        /// <param name="id">Identifier shipment.</param>
        /// <returns>Returns an ActionResult object.</returns>
        public ActionResult EditShipment(Guid id)
        {
            // Uses the (Guid, bool) constructor with false. ViewShipmentFromShared calls it with
            // true for the read-only form, so that flag is the only difference between the two.
            return ViewModal(new EditShipmentViewModel(id, false));
        }

        /// <summary>
        /// This action method will add a new shipment to a given contract.
        /// </summary>
        /// <param name="contractId">Identifier of contract header record.</param>
        /// <returns>Returns an ActionResult object.</returns>
        public ActionResult AddShipmentModal(Guid contractId)
        {
            // Adds true as a third argument to the AddShipment call. Each following numbered
            // variant fills further slots of the same constructor.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId, true));
        }

        /// <summary>
        /// This action method will add a new shipment to a given contract.
        /// </summary>
        /// <param name="contractId">Identifier of contract header record.</param>
        /// <returns>Returns an ActionResult object.</returns>
        public ActionResult AddShipmentModal2(Guid contractId, decimal tareWeight)
        {
            // Adds the tare weight as the fourth argument, with nothing after it.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId, true, tareWeight));
        }

        public ActionResult AddShipmentModal3(Guid contractId, decimal tareWeight, UserDefinedListValueInformation booking)
        {
            // Adds the booking as the fifth argument, after the tare weight.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId, true, tareWeight, booking));
        }

        public ActionResult AddShipmentModal4(Guid contractId, decimal tareWeight, Guid dispatchWorkOrderId)
        {
            // Example: AddShipmentModal4(c, 12.5m, d) builds EditShipmentViewModel(Guid.Empty, c,
            // true, 12.5m, null, null, d). Booking and shipment type stay null, and the dispatch
            // work order goes into the seventh slot.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId, true, tareWeight, null, null, dispatchWorkOrderId));
        }

        public ActionResult AddShipmentModal5(Guid contractId, decimal tareWeight, UserDefinedListValueInformation booking, Guid dispatchWorkOrderId)
        {
            // Same as AddShipmentModal4, but the booking fills the fifth slot instead of null.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId, true, tareWeight, booking, null, dispatchWorkOrderId));
        }

        public ActionResult AddShipmentFromWizardLoose(Guid contractId, ContractShipmentType stype, List<Guid> itemIds,
            decimal shipmentLooseWeight, decimal shipmentTareWeight)
        {
            // Uses a separate constructor with no id slot. It takes the contract, shipment type,
            // chosen item ids, loose weight and tare weight in that order, and the two decimals
            // are easy to swap by mistake.
            return ViewModal("EditShipment", new EditShipmentViewModel(contractId, stype, itemIds,
                                                            shipmentLooseWeight, shipmentTareWeight));
        }

        public ActionResult AddShipmentFromWizardPack(Guid contractId, ContractShipmentType stype)
        {
            // Unlike the other add variants, passes false in the third slot and 0m tare. It
            // supplies the shipment type in the sixth slot with no booking.
            return ViewModal("EditShipment", new EditShipmentViewModel(Guid.Empty, contractId, false, 0m, null, stype));
        }

        /// <summary>
        /// This action method will edit a shipment.
        /// </summary>
        /// <param name="id">Identifier shipment.</param>
        /// <returns>Returns an ActionResult object.</returns>
        public ActionResult EditShipmentModal(Guid id, Guid contractId)
        {
            // Same two-Guid constructor as AddShipment, here given an existing shipment id instead
            // of Guid.Empty.
            return ViewModal("EditShipment", new EditShipmentViewModel(id, contractId));
        }

        /// <summary>
        /// This action method will open a read-only shipment form.
        /// </summary>
        /// <param name="id">Identifier shipment.</param>
        /// <returns>Returns an ActionResult object.</returns>
        public ActionResult ViewShipmentFromShared(Guid id)
        {
            return ViewModal("EditShipment", new EditShipmentViewModel(id, true));
        }

        /// <summary>
        /// This action method will get a list of held shipments.
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult ListShipmentHeld()
        {
            // Status Held, no customer filter (null) and false. ListShipmentClosed differs only in
            // the status.
            return View("ShipmentList", new ShipmentsListViewModel(ShipmentStatus.Held, null, false), ViewLevel.Normal, false);
        }

        public ActionResult ListShipmentClosed()
        {
            return View("ShipmentList", new ShipmentsListViewModel(ShipmentStatus.Closed, null, false), ViewLevel.Normal, false);
        }

        public ActionResult ListShipmentHeldModal()
        {
            // FromBuy is set by an object initializer, which runs after the constructor finishes.
            // Any work the constructor does therefore sees FromBuy at its default value.
            return ViewModal("ShipmentList", new ShipmentsListViewModel(ShipmentStatus.Held, null, true) { FromBuy = true });
        }

        public ActionResult ListShipmentClosedModal()
        {
            return ViewModal("ShipmentList", new ShipmentsListViewModel(ShipmentStatus.Closed, null, true) { FromBuy = true });
        }

        public ActionResult ShipmentLookup(Guid customerId)
        {
            // Status null with a customer id. The parameterless ShipmentLookup passes null for
            // both.
            return ViewModal("ShipmentList", new ShipmentsListViewModel(null, customerId, false));
        }

        public ActionResult ShipmentLookup()
        {
            return ViewModal("ShipmentList", new ShipmentsListViewModel(null, null, false));
        }

        public ActionResult ShipmentLookupDispatch(ShipmentStatus status, Guid custId)
        {
            // Shows a different model type, ShipmentsLookupViewModel, in the same "ShipmentList"
            // view. It adds SoftwareModule.Dispatch, which the plain ShipmentLookup(status,
            // custId) leaves out.
            return ViewModal("ShipmentList", new ShipmentsLookupViewModel(status, custId, SoftwareModule.Dispatch));
        }

        public ActionResult ShipmentLookup(ShipmentStatus status, Guid custId)
        {
            return ViewModal("ShipmentList", new ShipmentsLookupViewModel(status, custId));
        }

        public ActionResult ShipmentLookup(ShipmentStatus status)
        {
            // The status-only overload leaves out both the customer and the module.
            return ViewModal("ShipmentList", new ShipmentsLookupViewModel(status));
        }

        #endregion

        #region Packing List properties
        /// <summary>
        /// This action method will get a List by Contract object.
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult PackListByContract()
        {
            // The non-modal packing-list screens pass false and their modal counterparts pass
            // true, each naming its view explicitly.
            return View(new PackingListByContractViewModel(false), false);
        }

        /// <summary>
        /// This action method will get a List by Held Shipment
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult PackListByShipment()
        {
            return View(new PackingListByHeldShipmentViewModel(false), false);
        }

        /// <summary>
        /// This action method will get a List by Contract object.
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult PackListByContractModal()
        {
            return ViewModal("PackListByContract", new PackingListByContractViewModel(true));
        }

        /// <summary>
        /// This action method will get a List by Held Shipment
        /// </summary>
        /// <returns>Returns ActionResult object.</returns>
        public ActionResult PackListByShipmentModal()
        {
            return ViewModal("PackListByShipment", new PackingListByHeldShipmentViewModel(true));
        }
        #endregion

        #region Dialogs

        public ActionResult ContractItemList(Guid contractId)
        {
            // Calls ViewModal without a view name, leaving the choice of view to the base
            // Controller, as with the other name-less dialog actions below.
            return ViewModal(new ContractItemListViewModel(contractId));
        }

        public ActionResult ShipmentDetails(Guid shipmentId, Guid contractHeadId)
        {
            return ViewModal( new ShipmentDetailsListViewModel(shipmentId, contractHeadId));
        }

        public ActionResult CustomerAddressList(List<CustomerAddressDataViewModel> addressList)
        {
            // Hands the caller's list straight to the dialog without copying it here.
            return ViewModal(new CustomerAddressListViewModel(addressList));
        }
        public ActionResult SelectContractItem(List<PackListContractItemInfo> itemList, Guid packid)
        {
            // The two SelectContractItem overloads differ only in the list's element type. A call
            // passing a literal null list matches both and does not compile.
            return ViewModal(new SelectContractItemViewModel(itemList, packid));
        }
        public ActionResult SelectContractItem(List<ContractItemDataModel> itemList, Guid packid)
        {
            return ViewModal(new SelectContractItemViewModel(itemList, packid));
        }

        public ActionResult SelectTransferItem(List<TransferSentItemDataModel> itemList, Guid packid)
        {
            return ViewModal(new SelectTransferItemViewModel(itemList, packid));
        }

        public ActionResult AddPackListModal(PackListContractInfo contractInfo)
        {
            // Uses the PackListContractInfo constructor with Guid.Empty. EditPackListModal passes
            // an existing id to the same constructor.
            return ViewModal("EditPackList",
                             new EditPackListViewModel(Guid.Empty, contractInfo, string.Empty));
        }

        public ActionResult EditPackListModal(Guid id, PackListContractInfo contractInfo)
        {
            return ViewModal("EditPackList", new EditPackListViewModel(id, contractInfo, string.Empty));
        }

        public ActionResult EditPackListModalFromList(Guid id, Guid contractId)
        {
            // Contract-id constructor, used here with an existing id and by
            // AddPackListModalFromList with Guid.Empty.
            return ViewModal("EditPackList", new EditPackListViewModel(id, contractId, string.Empty));
        }

        public ActionResult EditPackList(Guid id, Guid contractId)
        {
            // The only packing-list action opened as a full view. It passes literal text in the
            // string slot where the modal variants pass string.Empty.
            return View(new EditPackListViewModel(id, contractId, "Edit Packing List"), false);
        }

        public ActionResult AddPackListModalFromList(Guid contractId)
        {
            return ViewModal("EditPackList", new EditPackListViewModel(Guid.Empty, contractId, string.Empty));
        }

        public ActionResult PackingListList(Guid contractId, string shipUm)
        {
            // Each PackingListList overload adds one more Guid to the constructor: first
            // includePackListId, then selectedPackListId.
            return ViewModal("PackingListList",
                new PackingListListViewModel(contractId, shipUm));
        }

        public ActionResult PackingListList(Guid contractId, string shipUm, Guid includePackListId)
        {
            return ViewModal("PackingListList", 
                new PackingListListViewModel(contractId, shipUm, includePackListId));
        }

        public ActionResult PackingListList(Guid contractId, string shipUm, Guid includePackListId, Guid selectedPackListId)
        {
            return ViewModal("PackingListList",
                new PackingListListViewModel(contractId, shipUm, includePackListId, selectedPackListId));
        }

        public ActionResult EditInvoiceModal(Guid invoiceId)
        {
            return ViewModal("EditInvoice", new EditInvoiceViewModel(invoiceId));
        }

        public ActionResult ShipmentPrinting(ShipmentInfo shipmentInfo, Guid bolType)
        {
            // The four ShipmentPrinting overloads pass either a BOL type or null, and either a
            // caller-given isFirstClose or false. The view model therefore always receives all
            // three values.
            return ViewModal( new ShipmentDocumentsPrintViewModel(shipmentInfo, bolType, false));
        }

        public ActionResult ShipmentPrinting(ShipmentInfo shipmentInfo, Guid bolType, bool isFirstClose)
        {
            // The (ShipmentInfo, Guid, bool) overload: the BOL type and the caller's isFirstClose
            // are both passed through.
            return ViewModal(new ShipmentDocumentsPrintViewModel(shipmentInfo, bolType, isFirstClose));
        }

        public ActionResult ShipmentPrinting(ShipmentInfo shipmentInfo)
        {
            return ViewModal(new ShipmentDocumentsPrintViewModel(shipmentInfo, null, false));
        }

        public ActionResult ShipmentPrinting(ShipmentInfo shipmentInfo, bool isFirstClose)
        {
            // The (ShipmentInfo, bool) overload is picked over (ShipmentInfo, Guid) by the second
            // argument's type.
            return ViewModal(new ShipmentDocumentsPrintViewModel(shipmentInfo, null, isFirstClose));
        }

        public ActionResult PrintInvoice(InvoiceInformation invoice, bool invoiceMill)
        {
            return ViewModal(new PrintInvoiceViewModel(invoice, invoiceMill));
        }

        public ActionResult SelectRate(List<FreightRateInformation> rates)
        {
            return ViewModal(new SelectFreightRateViewModel(rates));
        }

        public ActionResult SelectFreightCommodity(List<CommodityListInformation> commodities)
        {
            return ViewModal(new SelectFreightCommodityViewModel(commodities));
        }

        public ActionResult EditFreightRates()
        {
            return View(new EditFreightRatesViewModel(), false);
        }

        public ActionResult SelectTaxes(decimal amount, Guid customerId)
        {
            // Passes the amount and customer unchanged to the tax-selection dialog.
            return ViewModal(new SelectSalesTaxViewModel(amount, customerId));
        }
        #endregion

        #region Container actions
        public ActionResult ContainerList()
        {
            return View(new ContainerListViewModel(), false);
        }

        public ActionResult ContainerListHeld()
        {
            // Same view as ContainerList but with the Held-status constructor. The parameterless
            // constructor above applies no status argument.
            return View("ContainerList", new ContainerListViewModel(ContainerStatus.Held), ViewLevel.Normal, false);
        }

        public ActionResult AddContainer()
        {
            return View("EditContainer", new EditContainerViewModel(Guid.Empty), ViewLevel.Normal, false);
        }

        public ActionResult EditContainer(Guid id)
        {
            return View(new EditContainerViewModel(id), false);
        }

        public ActionResult ContainerLookup(Guid yardId, bool canAddEdit = true)
        {
            // Mirrors BookingLookup: canAddEdit defaults to true, and the "ContainerList" view is
            // shared with ContainerListViewModel.
            return ViewModal("ContainerList", new ContainerLookupViewModel(yardId, canAddEdit));
        }
        #endregion

        #region Freight Rate actions
        public ActionResult FreightRateList()
        {
            return View(new FreightRateListViewModel(), false);
        }

        public ActionResult EditFreightRate(Guid id)
        {
            // EditFreightRate passes true to the constructor, while every AddFreightRate overload
            // passes false.
            return ViewModal(new EditFreightRateViewModel(id, true));
        }

        public ActionResult AddFreightRate(Guid id)
        {
            return ViewModal("EditFreightRate", new EditFreightRateViewModel(id, false));
        }

        public ActionResult AddFreightRate(Guid id, Guid customerId, Guid contractId)
        {
            // The full form passes customer and contract. The two-Guid overload below passes null
            // for the customer, so that constructor slot must accept null.
            return ViewModal("EditFreightRate", new EditFreightRateViewModel(id, false, customerId, contractId));
        }

        public ActionResult AddFreightRate(Guid id, Guid contractId)
        {
            return ViewModal("EditFreightRate", new EditFreightRateViewModel(id, false, null, contractId));
        }
        #endregion

        #region Transfer actions
        public ActionResult TransferList()
        {
            return View("TransferList", new TransferListViewModel(), ViewLevel.Normal, false);
        }

        public ActionResult ViewTransfersFromShippingMenu()
        {
            // The TransferList actions vary only the constructor flags: none, (true), (false,
            // true), and (true, false, status) for the modal form.
            return View("TransferList", new TransferListViewModel(true), ViewLevel.Normal, false);
        }

        public ActionResult ViewTransfersFromShippingMenuModal(TransferSentStatus status)
        {
            return ViewModal("TransferList", new TransferListViewModel(true, false, status));
        }
        
        public ActionResult ManageTransfers()
        {
            return View("TransferList", new TransferListViewModel(false, true), ViewLevel.Normal, false);
        }

        public ActionResult AddTransferSent()
        {
            // Both add actions pass null as the id, so EditTransferSentViewModel's first parameter
            // accepts null. EditTransferSent passes a real id in that slot.
            return View("EditTransferSent", new EditTransferSentViewModel(null, false), ViewLevel.Normal, false);
        }

        public ActionResult AddTransferSentModal()
        {
            return ViewModal("EditTransferSent", new EditTransferSentViewModel(null, false));
        }

        public ActionResult EditTransferSent(Guid id)
        {
            return View(new EditTransferSentViewModel(id, false), false);
        }

        public ActionResult EditTransferSentClosed(Guid id, bool placeOnHold)
        {
            // Passes the caller's placeOnHold in the second slot, which the add and plain edit
            // actions set to false.
            return View("EditTransferSent", new EditTransferSentViewModel(id, placeOnHold), ViewLevel.Normal, false);
        }

        public ActionResult TransferSummary(TransferSentHeadDataModel transfer, TransferPackListHeadDataModel packlist)
        {
            // One summary overload takes loaded transfer and packing-list data models. The other
            // takes only an id and status for the view model to work from.
            return ViewModal(new TransferSummaryViewModel(transfer, packlist));
        }

        public ActionResult TransferSummary(Guid transferId, TransferSentStatus status)
        {
            return ViewModal(new TransferSummaryViewModel(transferId, status));
        }

        public ActionResult EditTransferPackList(Guid id, TransferSentHeadDataModel transfer, CurrentSession currentSession)
        {
            // Shows EditTransferPackListViewModel in the "EditPackList" view that
            // EditPackListViewModel also uses, so changes to that view affect both types.
            return ViewModal("EditPackList", new EditTransferPackListViewModel(id, transfer, currentSession));
        }

        public ActionResult TransferSentLookup(TransferSentStatus status)
        {
            // The status given by the caller is the only argument passed to the lookup.
            return ViewModal("TransferLookup", new TransferSentLookupViewModel(status));
        }

        public ActionResult TransferPrintDocument(TransferSentHeadPrintDataModel transfer)
        {
            return ViewModal(new TransferDocumentsPrintViewModel(transfer));
        }

        public ActionResult TransferDateEntry(TransferSentHeadInformation transfer)
        {
            return ViewModal(new TransferDateEntryViewModel(transfer));
        }

        #endregion Transfer actions

        #region Additional actions
        /// <summary>
        /// This action method will get a change contract for selected shipments modal form.
        /// </summary>
        /// <param name="currentContractId">Identifier of current contract record.</param>
        /// <param name="shipmentIdCollection">Collection of shipment identifiers.</param>
        /// <returns></returns>
        public ActionResult ChangeShipmentContract(Guid currentContractId, List<Guid> shipmentIdCollection)
        {
            // The caller's list of shipment ids is passed through as is, together with the
            // contract the shipments currently belong to.
            return ViewModal(new ChangeShipmentContractViewModel(currentContractId, shipmentIdCollection));
        }

        public ActionResult AddContractItem(Guid contractId)
        {
            // Builds the item editor from the contract id alone.
            return ViewModal(new EditContractItemViewModel(contractId));
        }

        public ActionResult ShipmentToTicketAssociation(Guid shipmentHeadId, Guid customerId)
        {
            // The shipment head and the customer go together to the association dialog. The ticket
            // search below takes only the customer.
            return ViewModal(new ShipmentToTicketAssociationViewModel(shipmentHeadId, customerId));
        }

        public ActionResult ShipmentToTicketAssociationTicketSearch(Guid customerId)
        {
            return ViewModal(new ShipmentToTicketAssociationTicketSearchViewModel(customerId));
        }

        public ActionResult EditShipFromInfo(ShipFromDataModel shipFrom)
        {
            // Hands the ship-from data model to the dialog unchanged.
            return ViewModal( new EditShipFromInfoViewModel(shipFrom));
        }

        #endregion
    }
}
