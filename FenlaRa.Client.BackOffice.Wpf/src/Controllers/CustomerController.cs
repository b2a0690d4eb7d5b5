/*
 * Maps customer, lookup and purchase-order navigation requests to screens: every action builds a
 * new view model from its arguments and returns it through the framework's View or ViewModal
 * result, so the controller keeps no fields or state between calls. Several actions share one view
 * name (Edit, CustomerLookup, CustomerLookupMultiSelect, CustomerAddressLookup, PurchaseOrderEdit)
 * and differ only in the arguments they pass to its view model. Where no name is given, the view
 * is resolved from the action name, so renaming such an action changes which view is found.
 */
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using ScannerUtility;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class CustomerController : Controller
    {
        public ActionResult List()
        {
            return View(new CustomerListViewModel());
        }
        /// <summary>
        /// Shows the scan view model in the second constructor slot; the overload below leaves that
        /// slot null and passes a customer data model instead, so exactly one of the two sources
        /// reaches the duplicate list.
        /// </summary>
        public ActionResult ListDuplicates(List<Guid> duplicateList, CustomerScanViewModel scanViewModel)
        {
            return ViewModal("DuplicateList", new CustomerDuplicateListViewModel(duplicateList, scanViewModel));
        }
        public ActionResult ListDuplicates(List<Guid> duplicateList, CustomerListDataViewModel customerDataModel)
        {
            return ViewModal("DuplicateList", new CustomerDuplicateListViewModel(duplicateList, null, customerDataModel));
        }
        /// <summary>
        /// Add and AddModal reuse the Edit view and pass Guid.Empty where Edit passes a real id,
        /// with the flag set to true instead of false; they differ only in View versus ViewModal.
        /// </summary>
        public ActionResult Add()
        {
            return View("Edit", new CustomerEditViewModel(Guid.Empty, true, string.Empty));
        }
        public ActionResult AddModal()
        {
            return ViewModal("Edit", new CustomerEditViewModel(Guid.Empty, true, string.Empty));
        }
        public ActionResult Edit(Guid id)
        {
            return View(new CustomerEditViewModel(id, false, string.Empty));
        }

        /// <summary>
        /// Despite the name, this overload goes through View at ViewLevel.Level1 rather than
        /// ViewModal, and it is the only edit action that forwards a tab name; the one-argument
        /// EditModal further down is the truly modal one.
        /// </summary>
        public ActionResult EditModal(Guid id, string tabName)
        {
            return View("Edit", new CustomerEditViewModel(id, false, tabName), ViewLevel.Level1);
        }

        /// <summary>
        /// The only action here that sets both a level (Level2) and ViewScope.Controller on its
        /// modal.
        /// </summary>
        public ActionResult CustomerEditType(CustomerInformation customerInformation)
        {
            return ViewModal(new CustomerEditTypeViewModel(customerInformation), ViewLevel.Level2, ViewScope.Controller);
        }
        /// <summary>
        /// The two overloads differ in more than the scan model: with a scan model the flag is
        /// false, without one the model slot is null and the flag is true.
        /// </summary>
        public ActionResult CustomerEditFromDuplicate(Guid id, CustomerScanViewModel scanModel)
        {
            return View("Edit", new CustomerEditViewModel(id, scanModel, false, string.Empty));
        }
        public ActionResult CustomerEditFromDuplicate(Guid id)
        {
            return View("Edit", new CustomerEditViewModel(id, null, true, string.Empty));
        }
        public ActionResult EditModal(Guid id)
        {
            return ViewModal("Edit", new CustomerEditViewModel(id, false, string.Empty));
        }
        public ActionResult SelectRequired()
        {
            return View("SelectRequired", new CustomerEditViewModel(string.Empty));
        }
        public ActionResult Merge()
        {
            return View(new CustomerMergeViewModel());
        }
        /// <summary>
        /// The lookup actions from here on all open the shared CustomerLookup view and vary only
        /// the contact type, the activeOnly flag and the dispatch filter; all but the first two,
        /// the last one (CustomerLookupVerifyIdImage) and the non-modal
        /// CustomerHoursAndDirectionsFilter fix the contact type to Customer.
        /// </summary>
        public ActionResult CustomerLookup(ContactLookupType contactLookupType)
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(contactLookupType));
        }
        public ActionResult CustomerLookupActiveOnly(ContactLookupType contactLookupType)
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(contactLookupType,activeOnly:true));
        }
        public ActionResult CustomerLookupAddressFilter(ContactLookupType contactLookupType)
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(contactLookupType, activeOnly:true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.Address));
        }
        public ActionResult CustomerLookupWorkOrderFilter()
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(ContactLookupType.Customer, activeOnly:true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.WorkOrder));
        }
        public ActionResult CustomerLookupAddWorkOrderFilter()
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(ContactLookupType.Customer, activeOnly: true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.WorkOrderAdd));
        }
        /// <summary>
        /// The only lookup that forwards a yard and a trip id, both as named arguments beside the
        /// WorkOrderLookupForTrip filter.
        /// </summary>
        public ActionResult CustomerLookupWorkOrderLookupTripData(Guid yardId, Guid tripId)
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(ContactLookupType.Customer, activeOnly: true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.WorkOrderLookupForTrip, yardId: yardId, tripId: tripId));
        }
        public ActionResult CustomerLookupWorkOrderLookup()
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(ContactLookupType.Customer, activeOnly: true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.WorkOrderLookup));
        }
        public ActionResult CustomerLookupAgreementFilter()
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(ContactLookupType.Customer, activeOnly: true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.Agreement));
        }
        /// <summary>
        /// FromBuy is set by the object initializer, which runs after the constructor, so the
        /// constructor itself sees FromBuy at its default value.
        /// </summary>
        public ActionResult CustomerLookupVerifyIdImage(ContactLookupType contactLookupType)
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(contactLookupType,true,true){FromBuy = true});
        }
        public ActionResult CustomerLookupVerifyIdImage(ContactLookupType contactLookupType, Guid custId)
        {
            return ViewModal("CustomerLookup", new CustomerLookupViewModel(contactLookupType, true, true, customerId:custId) { FromBuy = true });
        }
        /// <summary>
        /// Overloads are picked by argument type; a call that passes a bare null literal could not
        /// choose between the two ObservableCollection overloads and would not compile without a
        /// cast.
        /// </summary>
        public ActionResult CustomerLookupMultiSelect()
        {
            return ViewModal(new CustomerLookupMultiSelectViewModel(false, null));
        }
        public ActionResult CustomerLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new CustomerLookupMultiSelectViewModel(false, availableOptions));
        }
        /// <summary>
        /// Unlike the other multi-select actions, this one passes no active-only flag, only the
        /// preselected customers.
        /// </summary>
        public ActionResult CustomerLookupMultiSelect(ObservableCollection<CustomerListDataViewModel> preSelected)
        {
            return ViewModal(new CustomerLookupMultiSelectViewModel(preSelected));
        }
        /// <summary>
        /// Needs the explicit view name because the action name differs from
        /// CustomerLookupMultiSelect.
        /// </summary>
        public ActionResult CustomerLookupMultiSelectActiveOnly(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("CustomerLookupMultiSelect",new CustomerLookupMultiSelectViewModel(true,availableOptions));
        }
        public ActionResult CustomerLookupMultiSelectActiveOnly()
        {
            return ViewModal("CustomerLookupMultiSelect", new CustomerLookupMultiSelectViewModel(true));
        }
        public ActionResult CustomerPurchases()
        {
            return View(new CustomerPurchasesViewModel());
        }
        public ActionResult Scan(Guid customerId, GetIdentifierInformationResponse scanResult)
        {
            return ViewModal("CustomerScanView", new CustomerScanViewModel(customerId, scanResult));
        }

        public ActionResult RewardsPointsEdit()
        {
            return View(new RewardsPointsEditViewModel());
        }
        public ActionResult ResetPoints()
        {
            return ViewModal(new ResetPointsViewModel());
        }
        public ActionResult CustomerMessage(CustomerMessageDataModel msg)
        {
            return ViewModal(new CustomerMessageViewModel(msg));
        }
        public ActionResult GetPrepaidBarcode()
        {
            return ViewModal(new GetPrepaidBarcodeModel());
        }
        /// <summary>
        /// Passes null as the filter; the three-argument overload supplies it instead.
        /// </summary>
        public ActionResult CustomerAddressLookup(Guid customerId, string company)
        {
            return ViewModal(new CustomerAddressLookupViewModel(customerId, company, null));
        }
        public ActionResult CustomerAddressLookup(Guid customerId, string company, DispatchCustomerLookupFilter filter)
        {
            return ViewModal(new CustomerAddressLookupViewModel(customerId, company, filter));
        }
        /// <summary>
        /// The multi-customer variants take a list of ids instead of one id and company, and open
        /// CustomerAddressLookup as a Level1 view rather than as a modal.
        /// </summary>
        public ActionResult CustomersAddressLookup(List<Guid> customerIds)
        {
            return View("CustomerAddressLookup", new CustomerAddressLookupViewModel(customerIds, null), ViewLevel.Level1);
        }
        public ActionResult CustomersAddressLookup(List<Guid> customerIds, DispatchCustomerLookupFilter filter)
        {
            return View("CustomerAddressLookup", new CustomerAddressLookupViewModel(customerIds, filter), ViewLevel.Level1);
        }
        /// <summary>
        /// Reuses CustomerAddressLookupViewModel with an extra true argument but shows the
        /// CustomerQuickAddressLookup view, non-modally.
        /// </summary>
        public ActionResult CustomerAddressList(Guid customerId, string company, DispatchCustomerLookupFilter filter)
        {
            return View("CustomerQuickAddressLookup", new CustomerAddressLookupViewModel(customerId, company, filter, true));
        }
        /// <summary>
        /// Same lookup view model as the CustomerLookup actions, but shown non-modally through the
        /// CustomerQuickLookup view.
        /// </summary>
        public ActionResult CustomerHoursAndDirectionsFilter()
        {
            return View("CustomerQuickLookup", new CustomerLookupViewModel(ContactLookupType.Customer, activeOnly: true, dispatchCustomerLookupFilterType: DispatchCustomerLookupFilter.HoursAndMapDirections));
        }
        /// <summary>
        /// Passes null for the list of valid purchase orders; the overload below forwards a
        /// caller-supplied list.
        /// </summary>
        public ActionResult PurchaseOrderLookup(Guid customerId, string name)
        {
            return ViewModal(new PurchaseOrderLookupViewModel(customerId, name, null));
        }
        public ActionResult PurchaseOrderLookup(Guid customerId, string name, List<Guid> validPos)
        {
            return ViewModal(new PurchaseOrderLookupViewModel(customerId, name, validPos));
        }
        public ActionResult PurchaseOrderList()
        {
            return View(new PurchaseOrderListViewModel());
        }
        public ActionResult PurchaseOrderList(Guid customerId)
        {
            return View(new PurchaseOrderListViewModel(customerId));
        }
        public ActionResult PurchaseOrderListModal(Guid customerId)
        {
            return ViewModal("PurchaseOrderList",new PurchaseOrderListViewModel(customerId));
        }
        public ActionResult PurchaseOrderEdit(Guid id, Guid custId)
        {
            return View(new PurchaseOrderEditViewModel(id,custId));
        }
        /// <summary>
        /// New purchase orders reuse the PurchaseOrderEdit view with Guid.Empty as the order id;
        /// the parameterless overload also leaves the customer id as Guid.Empty.
        /// </summary>
        public ActionResult PurchaseOrderAdd(Guid custId)
        {
            return View("PurchaseOrderEdit", new PurchaseOrderEditViewModel(Guid.Empty, custId));
        }
        public ActionResult PurchaseOrderAdd()
        {
            return View("PurchaseOrderEdit", new PurchaseOrderEditViewModel(Guid.Empty, Guid.Empty));
        }
        public ActionResult PurchaseOrderEditModal(Guid id, Guid custId)
        {
            return ViewModal("PurchaseOrderEdit", new PurchaseOrderEditViewModel(id, custId));
        }
        
    }
}
