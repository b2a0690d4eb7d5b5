/*
 * Row view models for the customer edit screen, plus part of CustomerEditViewModel that adds those
 * rows, filters contact numbers, runs the pay-to and bill-to lookups and loads a government-report
 * flag. Each Add*Row method creates a row that holds a reference back to the parent. The row
 * copies the parent's Id as its CustomerId and removes itself from the parent's collection when
 * its Remove command runs. Lookups open another view through Controller.Action and react in a
 * ViewClosed handler, setting an Id and Display pair from the model that comes back. Contact
 * numbers depend on the parent's SelectedContact both when they are created and when they are
 * filtered.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using Button = System.Windows.Controls.Button;
using ContactInformation = FenlaRa.Service.Contracts.BackOffice.ContactInformation;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    #region View Model
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {
        /// <summary>
        /// Runs only when the OCR scanner is enabled. It closes the scanner and detaches this view
        /// model from the shared scanner object. It then passes the current session through
        /// SessionHelper.ProcessSession into a SaveCustomerRequest and posts that request to clear
        /// the session for this model and session id.
        /// </summary>
        public void ClosedEditEvent(object o, EventArgs e)
        {
            if (!ComputerSettings.OcrScannerEnabled)
            {
                return;
            }
            ScannerObject.CloseScanner();
            ScannerObject.RemoveViewModel(this);

            var request = new SaveCustomerRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
        }


        /// <summary>
        /// Adds a new row
        /// </summary>
        private void AddAddressRow()
        {
            AddressCollection.Add(new CustomerAddressDataViewModel(this));
        }

        /// <summary>
        /// Adds a new row
        /// </summary>
        private void AddContactRow()
        {
            ContactCollection.Add(new ContactDataViewModel(this));
        }

        /// <summary>
        /// Adds a new row
        /// </summary>
        private void AddContactNumberRow()
        {
            ContactNumberCollection.Add(new ContactNumberDataViewModel(this));
        }

        /// <summary>
        /// Add a new row to vehicle Edit collection
        /// </summary>
        private void AddVehicleRow()
        {
            VehicleCollection.Add(new VehiclesDataViewModel(this));
        }

        /// <summary>
        /// Add a new row to Buy price Edit collection
        /// </summary>
        private void AddBuyPriceRow(Guid? id = null)
        {
            // A null id becomes Guid.Empty, so the new buy row starts with no price list chosen.
            // The initializer runs after the constructor, so SpecialPriceTypeId is set explicitly
            // even though the constructor already defaults it to Buy.
            BuySpecialPriceCollection.Add(new SpecialPriceDataViewModel(this)
            {
                SpecialPriceTypeId = SpecialPriceType.Buy,
                PriceListId = id == null ? Guid.Empty : (Guid)id,
            });
        }

        /// <summary>
        /// Add a new row to Sell price Edit collection
        /// </summary>
        private void AddSellPriceRow()
        {
            // The initializer replaces the constructor's Buy default. RemovePriceRow uses that
            // value to find this row again in SellSpecialPriceCollection.
            SellSpecialPriceCollection.Add(new SpecialPriceDataViewModel(this)
            {
                SpecialPriceTypeId = SpecialPriceType.Sell
            });
        }

        /// <summary>
        /// Filters the contact numbers by the selected contact
        /// </summary>
        private void ContactNumberFilter(Object sender, FilterEventArgs e)
        {
            //Only return contact numbers associated to the currently selected contact
            if (e.Item == null)
            {
                return;
            }
            // With no contact selected, every number is hidden. Otherwise only numbers whose
            // ContactId equals the selected contact's Id pass. For example, after selecting
            // contact X, only numbers created while X was selected stay visible.
            if (SelectedContact != null)
            {
                var contactNumberViewModel = (ContactNumberDataViewModel)e.Item;
                e.Accepted = contactNumberViewModel.ContactId == SelectedContact.Id;
            }
            else
            {
                e.Accepted = false;
            }
        }

        /// <summary>
        /// Opens the customer lookup in Customer mode. GetCustomerClosed reads ContactType back
        /// from the returned model to decide whether the result fills the pay-to or the bill-to
        /// fields.
        /// </summary>
        private void GetPayTo()
        {
            var actions = new ViewResultEventSinks();
            actions.ViewClosed += GetCustomerClosed;
            Controller.Action("Customer", "CustomerLookup", new bg<ContactLookupType>(ContactLookupType.Customer), actions);
        }

        /// <summary>
        /// Same lookup as GetPayTo but in BillTo mode, sharing GetCustomerClosed as its close
        /// handler.
        /// </summary>
        private void GetBillTo()
        {
            var actions = new ViewResultEventSinks();
            actions.ViewClosed += GetCustomerClosed;
            Controller.Action("Customer", "CustomerLookup", new bg<ContactLookupType>(ContactLookupType.BillTo), actions);

        }

        /// <summary>
        /// Ignores a close whose model is not a CustomerLookupViewModel. If the user chose to add a
        /// customer, a new edit view opens for the matching side. Handling then continues, so a
        /// selected customer, if any, is still applied. Customer mode writes PayToId and
        /// PayToDisplay, and BillTo mode writes BillToId and BillToDisplay, both taken from the
        /// customer's Id and Company.
        /// </summary>
        private void GetCustomerClosed(Object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerLookupViewModel;
            if (viewModel == null)
            {
                return;
            }

            var type = viewModel.ContactType;

            if (viewModel.AddCustomerSelected && type == ContactLookupType.Customer)
            {
                AddNewPayTo();
            }

            if (viewModel.AddCustomerSelected && type == ContactLookupType.BillTo)
            {
                AddNewBillTo();
            }

            var selectedCustomer = viewModel.SelectedCustomer;

            if (selectedCustomer == null)
            {
                return;
            }
            if (type == ContactLookupType.Customer)
            {
                PayToId = selectedCustomer.Id;
                PayToDisplay = selectedCustomer.Company;
            }
            if (type == ContactLookupType.BillTo)
            {
                BillToId = selectedCustomer.Id;
                BillToDisplay = selectedCustomer.Company;
            }
        }

        /// <summary>
        /// Opens a new customer edit view with an empty Guid as its argument. When that view
        /// closes, AddNewPayToClosed copies the new customer into the pay-to fields.
        /// </summary>
        private void AddNewPayTo()
        {
            var actions = new ViewResultEventSinks();
            actions.ViewClosed += AddNewPayToClosed;
            Controller.Action("Customer", "Edit", new aw<Guid>(Guid.Empty), actions);
        }

        private void AddNewPayToClosed(Object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerEditViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Skips results that have no Id or an empty Company, so a cancelled or unsaved new
            // customer leaves the pay-to fields unchanged.
            if (viewModel.Id == Guid.Empty || viewModel.Company.Length <= 0)
            {
                return;
            }

            PayToId = viewModel.Id;
            PayToDisplay = viewModel.Company;
        }

        /// <summary>
        /// Bill-to counterpart of AddNewPayTo, handled by AddNewBillToClosed.
        /// </summary>
        private void AddNewBillTo()
        {
            var actions = new ViewResultEventSinks();
            actions.ViewClosed += AddNewBillToClosed;
            Controller.Action("Customer", "Edit", new aw<Guid>(Guid.Empty), actions);
        }

        private void AddNewBillToClosed(Object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerEditViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Same guard as for pay-to: an empty Id or Company leaves the bill-to fields as they
            // were.
            if (viewModel.Id == Guid.Empty || viewModel.Company.Length <= 0)
            {
                return;
            }

            BillToId = viewModel.Id;
            BillToDisplay = viewModel.Company;
        }

        /// <summary>
        /// Bindable flag, raised through NotifyChanged. LoadIsGovernmentReportValidationUsed sets
        /// it from the service.
        /// </summary>
        public bool IsGovernmentReportValidationUsed
        {
            get { return _isGovernmentReportValidationUsed; }
            set
            {
                _isGovernmentReportValidationUsed = value;
                NotifyChanged("IsGovernmentReportValidationUsed");
            }
        }

        /// <summary>
        /// An async void method, so callers cannot await it. The flag is reset to false before the
        /// service call, which means it reads false while the call is pending. On failure a warning
        /// box shows the failure text and the flag stays false.
        /// </summary>
        private async void LoadIsGovernmentReportValidationUsed()
        {
            IsGovernmentReportValidationUsed = false;

            var response = await GetIsGovernmentReportValidationUsed(new GetIsGovernmentReportValidationUsedRequest());

            if (!response.Success)
            {
                MessageBoxHelper.Show(response.FailureInformation, "Error Loading Government Report Validation Usage", MessageBoxButtons.OK, MessageBoxImages.Warning);
                return;
            }
            
            IsGovernmentReportValidationUsed = response.IsGovernmentReportValidationUsed;
        }

        /// <summary>
        /// Runs the service call on a thread-pool task so the awaiting caller is not blocked. A
        /// null result, or one that is not a GetIsGovernmentReportValidationUsedResponse, is
        /// replaced by ServiceHelper's null-response object instead of being returned as null.
        /// </summary>
        private Task<GetIsGovernmentReportValidationUsedResponse> GetIsGovernmentReportValidationUsed(GetIsGovernmentReportValidationUsedRequest request)
        {
            return Task.Run(() =>
                             {
                                 var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetIsGovernmentReportValidationUsed(request),
                                                                                            false) as GetIsGovernmentReportValidationUsedResponse;

                                 if (result == null)
                                 {
                                     result = ServiceHelper.PopulateNullResponse<GetIsGovernmentReportValidationUsedResponse>();
                                 }

                                 return result;
                             });
        }
        
        /// <summary>
        /// Plain backing-field property with no change notification. Changes to its items reach
        /// bindings through the ObservableCollection itself. The three tax lists below follow the
        /// same pattern.
        /// </summary>
        public ObservableCollection<SalesTaxTypeInformation> SalesTaxTypesList
        {
            get { return _salesTaxTypesList; }
            set { _salesTaxTypesList = value; }
        }
        
        public ObservableCollection<SalesTaxTypeForCustomerDataModel> BuyCustomerTaxList
        {
            get { return _buyCustomerTaxList; }
            set { _buyCustomerTaxList = value; }
        }
        
        public ObservableCollection<SalesTaxTypeForCustomerDataModel> SellCustomerTaxList
        {
            get { return _sellCustomerTaxList; }
            set { _sellCustomerTaxList = value; }
        }
        
        public ObservableCollection<SalesTaxInformation> AvailableTaxList
        {
            get { return _availableTaxList; }
            set { _availableTaxList = value; }
        }
    }
    #endregion

    #region Address View Model
    /// <summary>
    /// One editable address row of the customer.
    /// </summary>
    public class CustomerAddressDataViewModel : StandardViewModel
    {
        private readonly CustomerEditViewModel _parent;

        /// <summary>
        /// Each new row gets a fresh Id and the parent's current Id as CustomerId. All strings
        /// start empty, so Text1 and Text2 never concatenate nulls for a fresh row.
        /// </summary>
        public CustomerAddressDataViewModel(CustomerEditViewModel parent)
        {
            _parent = parent;
            RemoveAddressRowCommand = new ViewAction("Remove", false, (a, o) => RemoveAddressRow());
            Id = Guid.NewGuid();
            CustomerId = _parent.Id;
            AddressTypeUdlvId = Guid.Empty;
            Company = String.Empty;
            Address1 = String.Empty;
            Address2 = String.Empty;
            City = String.Empty;
            State = String.Empty;
            Zip = String.Empty;
            Country = String.Empty;
        }

        #region Command Actions
        public ViewAction RemoveAddressRowCommand { get; set; }
        #endregion

        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid AddressTypeUdlvId { get; set; }
        public String Company { get; set; }
        public String Address1 { get; set; }
        public String Address2 { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Zip { get; set; }
        public String Country { get; set; }

        /// <summary>
        /// Synchronous service call that asks whether the row's Id can be deleted as a foreign key.
        /// A null or wrong-typed result is swapped for ServiceHelper's null-response object.
        /// </summary>
        private static IsForeignKeyAbleToBeDeletedResponse CustomerAddressAbleToDelete(IsForeignKeyAbleToBeDeletedRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.IsForeignKeyAbleToBeDeleted(request),
                                                                      false) as IsForeignKeyAbleToBeDeletedResponse;

            if (result == null)
            {
                result = ServiceHelper.PopulateNullResponse<IsForeignKeyAbleToBeDeletedResponse>();
            }
            return result;
        }

        /// <summary>
        /// The delete check runs through AsyncWorker.Execute with the table name "CustomerAddress".
        /// The row leaves AddressCollection only when the response reports both Success and
        /// IsValid. Otherwise the failure text is shown and the row stays.
        /// </summary>
        public void RemoveAddressRow()
        {
            AsyncWorker.Execute(() => CustomerAddressAbleToDelete(new IsForeignKeyAbleToBeDeletedRequest { Id = Id, TableName = "CustomerAddress" }),
            response =>
            {
                if (!response.Success || !response.IsValid)
                {
                    MessageBoxHelper.ShowInformation(response.FailureInformation, "Customer Address Removal Failed");
                    return;
                }
                _parent.AddressCollection.Remove(this);
            });
        }
        public override string Text1
        {
            get { return Company; }
        }

        /// <summary>
        /// Joins the address parts with fixed separators. For example, Address1 "A", Address2 "B",
        /// City "C", State "D" and Zip "E" give "A B C, D E". An empty Address2 leaves two spaces
        /// between "A" and "C".
        /// </summary>
        public override string Text2
        {
            get { return Address1 + " " + Address2 + " " + City + ", " + State + " " + Zip; }
        }


    }
    #endregion

    #region Contact View Model

    /// <summary>
    /// One contact person of the customer. Its Id is what ContactNumberDataViewModel rows point to
    /// through ContactId.
    /// </summary>
    public class ContactDataViewModel : ViewModelWithErrors
    {
        private readonly CustomerEditViewModel _parent;

        /// <summary>
        /// A new contact gets a fresh Id and the parent's Id as CustomerId. Because the Id is new,
        /// no existing contact numbers refer to it.
        /// </summary>
        public ContactDataViewModel(CustomerEditViewModel parent)
        {
            _parent = parent;
            RemoveContactRowCommand = new ViewAction("Remove", false, (a, o) => RemoveContactRow());
            ContactSelectedItemCommand = new ViewAction("SelectedItem", false, (a, o) => ContactSelectedItem());
            Id = Guid.NewGuid();
            CustomerId = _parent.Id;
            RoleId = Guid.Empty;
            FirstName = String.Empty;
            LastName = String.Empty;
            Position = String.Empty;
        }

        #region Command Actions
        public ViewAction RemoveContactRowCommand { get; set; }
        public ViewAction ContactSelectedItemCommand { get; set; }
        #endregion

        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid RoleId { get; set; }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Position { get; set; }

        /// <summary>
        /// Removes the contact, then every number whose ContactId matches this contact's Id, so no
        /// numbers are left pointing at the removed contact.
        /// </summary>
        public void RemoveContactRow()
        {
            _parent.ContactCollection.Remove(this);
            _parent.ContactNumberCollection.RemoveAll(c => c.ContactId == Id);
        }

        public void ContactSelectedItem()
        {
        }

    }
    #endregion

    #region Customer Tax View Model


    /// <summary>
    /// Holds one tax setting: eligibility, the SalesTax id, an override rate starting at 0.00 and a
    /// selected yard.
    /// </summary>
    public class CustomerTaxViewModel : ViewModel
    {
        public CustomerTaxViewModel()
        {
            IsTaxEligible = false;
            SalesTaxId = Guid.Empty;
            OverrideTaxRate = 0.00m;
            TaxName = string.Empty;
        }

        public bool IsTaxEligible { get; set; }
        public Guid SalesTaxId { get; set; }
        public decimal OverrideTaxRate { get; set; }
        public String TaxName { get; set; }
        public YardListDataViewModel SelectedYard { get; set; }
    }
    #endregion

    #region Contact Number View Model
    /// <summary>
    /// One phone or other contact value tied to a contact through ContactId.
    /// </summary>
    public class ContactNumberDataViewModel
    {
        private readonly CustomerEditViewModel _parent;

        public ContactNumberDataViewModel(CustomerEditViewModel parent)
        {
            _parent = parent;
            RemoveContactNumberRowCommand = new ViewAction("Remove", false, (a, o) => RemoveNumberContactRow());
            Id = Guid.NewGuid();
            CustomerId = _parent.Id;
            // ContactId is captured from the parent's SelectedContact only at creation, or
            // Guid.Empty when none is selected. A number added with no selection is therefore
            // hidden by ContactNumberFilter whenever a contact with a non-empty Id is selected.
            ContactId = _parent.SelectedContact == null ? Guid.Empty : _parent.SelectedContact.Id;
            ContactTypeId = Guid.Empty;
            Value = String.Empty;
        }

        #region Command Actions
        public ViewAction RemoveContactNumberRowCommand { get; set; }
        #endregion

        public CollectionViewSource ContactNumberView { get; set; }

        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid ContactId { get; set; }
        public Guid ContactTypeId { get; set; }
        public String Value { get; set; }

        /// <summary>
        /// Removes only this number from the parent's collection. The contact it belongs to is
        /// unaffected.
        /// </summary>
        public void RemoveNumberContactRow()
        {
            _parent.ContactNumberCollection.Remove(this);
        }
    }
    #endregion

    #region Vehicle View Model
    /// <summary>
    /// One vehicle row. Its model list is filtered to the chosen make.
    /// </summary>
    public class VehiclesDataViewModel : ViewModel
    {
        private readonly CustomerEditViewModel _parent;
        private readonly Buy.EditVehicleViewModel _overloadedParent;
        private Guid? _makeId;

        /// <summary>
        /// Builds a per-row view over the parent's VehicleModelList, filtered by VehicleModelFilter
        /// and sorted by Model ascending. The view must exist before MakeId is assigned, because
        /// the MakeId setter refreshes VehicleModelView.View.
        /// </summary>
        public VehiclesDataViewModel(CustomerEditViewModel parent)
        {
            _parent = parent;
            RemoveVechicleRowCommand = new ViewAction("Remove", false, (a, o) => RemoveVechicleRow());
            VehicleModelView = new CollectionViewSource();
            VehicleModelView.Filter += VehicleModelFilter;
            VehicleModelView.SortDescriptions.Add(new SortDescription("Model", ListSortDirection.Ascending));
            VehicleModelView.Source = _parent.VehicleModelList;
            Id = Guid.NewGuid();
            CustomerId = _parent.Id;
            ColorId = null;
            Year = String.Empty;
            MakeId = null;
            ModelId = null;
            BodyId = null;
            Plate = String.Empty;
            State = String.Empty;
            Weight = 0;
            // Stamped with the local time at the moment the row is created.
            LastUpdate = DateTime.Now;
            IsTrailer = false;
        }

        public VehiclesDataViewModel() { }

        #region Command Actions
        public ViewAction RemoveVechicleRowCommand { get; set; }
        #endregion

        public CollectionViewSource VehicleModelView { get; set; }

        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid? ColorId { get; set; }
        public String Year { get; set; }

        /// <summary>
        /// Changing the make raises MakeId and refreshes the model view, so the model drop-down
        /// immediately lists only models of the new make.
        /// </summary>
        public Guid? MakeId
        {
            get { return _makeId; }
            set
            {
                _makeId = value;
                NotifyChanged("MakeId");
                VehicleModelView.View.Refresh();
            }
        }
        public Guid? ModelId { get; set; }
        public Guid? BodyId { get; set; }
        public String Plate { get; set; }
        public String Color { get; set; }
        public String Body { get; set; }
        public String Make { get; set; }
        public String Model { get; set; }
        public String State { get; set; }
        public Int32 Weight { get; set; }
        public DateTime LastUpdate { get; set; }
        public Boolean IsTrailer { get; set; }

        public void RemoveVechicleRow()
        {
            _parent.VehicleCollection.Remove(this);
        }

        public void OverloadedRemoveVechicleRow()
        {
        }
        /// <summary>
        /// Accepts a model only when its VehicleMakeId equals this row's MakeId. With MakeId null,
        /// a model passes only if its VehicleMakeId also compares equal to null, so a row with no
        /// make normally shows no models.
        /// </summary>
        private void VehicleModelFilter(Object sender, FilterEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            var vehicleModel = (VehicleModelComboListViewModel)e.Item;
            e.Accepted = vehicleModel.VehicleMakeId == MakeId;

        }
    }
    #endregion

    #region Customer Look Up View Model
    /// <summary>
    /// Simple lookup entry. Each instance starts with a fresh Id and empty Name and Display.
    /// </summary>
    public class CustomerLookupDataViewModel
    {
        public CustomerLookupDataViewModel()
        {
            Id = Guid.NewGuid();
            Name = String.Empty;
            Display = String.Empty;
        }

        public Guid Id { get; set; }
        public String Name { get; set; }
        public String Display { get; set; }
    }
    #endregion

    #region Special Price View Model
    /// <summary>
    /// One special-price row. SpecialPriceTypeId decides whether the row belongs to the buy list or
    /// the sell list.
    /// </summary>
    public class SpecialPriceDataViewModel : ViewModelLite
    {
        private readonly CustomerEditViewModel _parent;
        private Guid _priceListId;

        /// <summary>
        /// Defaults to Buy with an empty price list and ranking 0. AddSellPriceRow overrides the
        /// type after construction.
        /// </summary>
        public SpecialPriceDataViewModel(CustomerEditViewModel parent)
        {
            _parent = parent;
            RemovePriceRowCommand = new ViewAction("Remove", false, (a, o) => RemovePriceRow());
            Id = Guid.NewGuid();
            CustomerId = _parent.Id;
            PriceListId = Guid.Empty;
            Ranking = 0;
            SpecialPriceTypeId = SpecialPriceType.Buy;
        }

        #region Command Actions
        public ViewAction RemovePriceRowCommand { get; set; }
        #endregion

        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Raises PriceListId on change so bound selectors update when a price list is set in code,
        /// as AddBuyPriceRow does.
        /// </summary>
        public Guid PriceListId
        {
            get { return _priceListId; }
            set
            {
                _priceListId = value;
                NotifyChanged("PriceListId");
            }
        }
        public Int32 Ranking { get; set; }
        public SpecialPriceType SpecialPriceTypeId { get; set; }


        /// <summary>
        /// Removes the row from the collection that matches its SpecialPriceTypeId. The row must
        /// therefore still carry the type it was added under for the removal to find it.
        /// </summary>
        public void RemovePriceRow()
        {
            if (SpecialPriceTypeId == SpecialPriceType.Buy)
            {
                _parent.BuySpecialPriceCollection.Remove(this);
            }
            if (SpecialPriceTypeId == SpecialPriceType.Sell)
            {
                _parent.SellSpecialPriceCollection.Remove(this);
            }
        }
    }
    #endregion
}
