/*
 * Edits the ship-from party of a shipment. The name and address come either from a customer picked
 * in a lookup view or, when no customer is selected, from the yard's own address in YardOptions.
 * The constructor copies the incoming ShipFromDataModel onto this object and registers the view
 * actions. It falls back to the yard when the data carries no ship-from id. Select, Edit and Clear
 * all pass through ShipFromId and UpdateShipFromCustomer, while the lookup and edit views report
 * back in ViewClosed handlers that rewrite the address fields. Cancel sets IsCancel so the caller
 * can tell the edits were abandoned.
 */
using System;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class EditShipFromInfoViewModel : ViewModel
    {
        /// <summary>
        /// Id of the chosen ship-from customer; null means the yard address is in use.
        /// </summary>
        private Guid? _shipFromId;

        private string _shipfromcityStateZipDisplay;
        /// <summary>
        /// The yard check reads the source model's id and runs after mapping, so a shipment with no
        /// ship-from customer has any mapped address values overwritten by the yard address.
        /// </summary>
        public EditShipFromInfoViewModel(ShipFromDataModel shipFrom)
        {
            shipFrom.Map(this);
            LoadActions();
            if (!shipFrom.ShipFromId.HasValue)
                DefaultShipFromToYard();
        }

        void LoadActions()
        {
            // Select, Clear, Close and Cancel go into Actions in that order; Edit is kept apart in
            // EditShipFromCustomerCommand so the view can bind it on its own.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Select_General_Text), false,
                                       (IViewAction a, object o) =>
                                       {
                                           GetShipFromCustomer();
                                       }));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Clear_General_Text), false,
                                       (IViewAction a, object o) =>
                                       {
                                           ClearCustomer();
                                       }));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close_General_Text), false,
                                       (IViewAction a, object o) =>
                                       {
                                           Controller.CloseViewForModel(this);
                                       }));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel_General_Text), false,
                                       (IViewAction a, object o) =>
                                       {
                                           // Set before closing so whoever opened this view can
                                           // tell Cancel from Close, which leaves the flag as it
                                           // was.
                                           IsCancel = true;
                                           Controller.CloseViewForModel(this);
                                       }));
            EditShipFromCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit_General_Text), false,
                                       (IViewAction a, object o) =>
                                       {
                                           EditCustomer();
                                       });
            // Raised after EditShipFromCustomerCommand is assigned, since that auto-property
            // raises no notification of its own.
            NotifyChanged();
        }

        void ClearCustomer()
        {
            // Goes through the ShipFromId setter, which refills the address from the yard and
            // updates EditShipFromVisibility.
            ShipFromId = null;
        }

        void EditCustomer()
        {
            // Editing needs a selected customer; with none, an error box is shown and no view
            // opens.
            if (!ShipFromId.HasValue)
            {
                MessageBoxHelper.ShowError("Please select a ship from customer!");
                return;
            }
            var results = new ViewResultEventSinks();
            // EditCustomerClosed runs when the modal customer editor closes and copies its values
            // back here.
            results.ViewClosed += EditCustomerClosed;
            Controller.Action("Customer", "EditModal", new { id = ShipFromId.Value }, results);
        }

        void EditCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var updatedCustomer = args.ViewResult.Model as CustomerEditViewModel;
            // A result whose model is not a CustomerEditViewModel leaves the address as it is.
            if (updatedCustomer == null)
                return;

            // Converted to the list type so edits and lookup selections share the same
            // UpdateShipFromCustomer path.
            var model = updatedCustomer.ConvertToType<CustomerEditViewModel, CustomerListDataViewModel>();
            UpdateShipFromCustomer(model);
        }


        /// <summary>
        /// Copies name and address only; ShipFromId and ShipFromCustomerNumber are left to the
        /// caller.
        /// </summary>
        void UpdateShipFromCustomer(CustomerListDataViewModel updatedCustomer)
        {
            // Falls back to the person's name when Company is empty: Company "" with FirstName
            // "Ann" and LastName "Lee" gives "Ann Lee".
            ShipFromCompany = string.IsNullOrEmpty(updatedCustomer.Company) ? $"{updatedCustomer.FirstName} {updatedCustomer.LastName}" : updatedCustomer.Company;
            ShipFromAddress1 = updatedCustomer.Address1;
            ShipFromAddress2 = updatedCustomer.Address2;
            ShipFromCity = updatedCustomer.City;
            ShipFromState = updatedCustomer.State;
            ShipFromZip = updatedCustomer.Zip;
            ShipFromCountry = updatedCustomer.Country;
            // The properties above are plain auto-properties, so this call is what tells the view
            // to refresh.
            NotifyChanged();
        }

        void GetShipFromCustomer()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetShipFromCustomerResults;
            // GetShipFromCustomerResults handles the choice when the lookup view closes.
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { contactLookupType = ContactLookupType.Unknown },
                              results);
        }

        void GetShipFromCustomerResults(object sender, ViewResultEventArgs args)
        {
            var lookup = args.ViewResult.Model as CustomerLookupViewModel;
            if (lookup == null)
                return;

            // Closing the lookup without a selection clears the id, which through the setter
            // reverts to the yard address.
            if (lookup.SelectedCustomer == null)
            {
                ShipFromId = null;
                return;
            }
            // A non-empty id does not trigger the yard default; the number is set before
            // UpdateShipFromCustomer's refresh so CustomerNumberDisplay picks it up.
            ShipFromId = lookup.SelectedCustomer.Id;
            ShipFromCustomerNumber = lookup.SelectedCustomer.CustomerNumber;
            UpdateShipFromCustomer(lookup.SelectedCustomer);
        }

        void DefaultShipFromToYard()
        {
            // Clearing the number makes CustomerNumberDisplay show N/A; the company prefers
            // YardDisplayName and falls back to YardName when that is empty, and the country is
            // blanked.
            ShipFromCustomerNumber = "";
            ShipFromCompany = String.IsNullOrEmpty(YardOptions.YardDisplayName) ? YardOptions.YardName : YardOptions.YardDisplayName ;
            ShipFromAddress1 = YardOptions.YardAddress1;
            ShipFromAddress2 = YardOptions.YardAddress2;
            ShipFromCity = YardOptions.YardCity;
            ShipFromState = YardOptions.YardState; ;
            ShipFromZip = YardOptions.YardZip;
            ShipFromCountry = ""; 
            NotifyChanged();
        }

        public bool IsCancel { get; set; }

        public Guid ShipmentId { get; set; }
        /// <summary>
        /// A null or Guid.Empty id reloads the yard address; only EditShipFromVisibility is
        /// announced here, not ShipFromId itself.
        /// </summary>
        public Guid? ShipFromId
        {
            get { return _shipFromId; }
            set
            {
                _shipFromId = value;
                if (_shipFromId == null || _shipFromId == Guid.Empty)
                {
                    DefaultShipFromToYard();
                }
                NotifyChanged(nameof(EditShipFromVisibility));
            }
        }
        public string ShipFromCompany { get; set; }
        public string ShipFromAddress1 { get; set; }
        public string ShipFromAddress2 { get; set; }
        public string ShipFromCity { get; set; }
        public string ShipFromState { get; set; }
        public string ShipFromZip { get; set; }
        public string ShipFromCountry { get; set; }
        public string ShipFromCustomerNumber { get; set; }
        public string OrderNumber { get; set; }
        public string OrderNumberDisplay => Helper.GetTextOptionsText(TextBindingName.Order_Number_General_Text);

        public ViewAction ShipFromCustomerSearchCommand { get; set; }
        public ViewAction EditShipFromCustomerCommand { get; set; }
        public string ShipmentHeadNumber { get; set; }
        public string ShipmentNumberDisplay => Helper.GetTextOptionsText(TextBindingName.Shipment_Number_General_Text);

        /// <summary>
        /// Label followed by the number, or by "N/A" when there is none, as after the yard default.
        /// </summary>
        public string CustomerNumberDisplay => $"{Helper.GetTextOptionsText(TextBindingName.Customer_Number_General_Text)} {(string.IsNullOrEmpty(ShipFromCustomerNumber) ? "N/A" :ShipFromCustomerNumber)}";

        public string ShipFromCityStateZipDisplay
        {
            // Built on each read from the three parts: "Ames", "IA" and "50010" give "Ames IA
            // 50010"; null parts concatenate as empty strings.
            get { return ShipFromCity + " " + ShipFromState + " " + ShipFromZip; }
            set { _shipfromcityStateZipDisplay = value;}
        }

        public Visibility EditShipFromVisibility
        {
            get
            {
                // Only null hides the edit control; any id, whether from Select or from the mapped
                // data, shows it.
                return ShipFromId == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
