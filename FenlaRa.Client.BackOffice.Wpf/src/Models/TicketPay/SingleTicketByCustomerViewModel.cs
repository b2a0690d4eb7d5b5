/*
 * Lets an operator pick a customer, lists that customer's ticket-pay tickets and starts payment of
 * the selected ticket. GetCustomerCommand opens a customer lookup. When the lookup closes with a
 * customer, the customer is stored, two asynchronous service calls fetch the default payment
 * method and the ticket list, and all actions are re-evaluated so that Pay Selected becomes
 * enabled once the customer's Id is non-empty. Paying loads the cash drawer for the ticket's
 * currency, then opens the PayTicket view; closing that view reloads the tickets. The currency
 * list inherited from the base class supplies the fallback currency code for tickets.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay

{
    #region Main View Model
    public class SingleTicketByCustomerViewModel : CurrencyBaseViewModel
    {
        private PaymentMethod _customerDefaultPaymentMethod = PaymentMethod.None;
        /// <summary>
        /// Starts as an empty customer object so the display getters have something to read before
        /// any lookup; they would throw if SelectedCustomer were null.
        /// </summary>
        private CustomerListDataViewModel _selectedCustomer = new CustomerListDataViewModel();
        private TicketListDataViewModel _selectedTickets = new TicketListDataViewModel();
        private ObservableCollection<TicketListDataViewModel> _ticketCollection = new ObservableCollection<TicketListDataViewModel>();

        public SingleTicketByCustomerViewModel()
        {
            LoadActions();
        }

        /// <summary>
        /// Required by the base class; a change of selected currency has no effect in this view
        /// model.
        /// </summary>
        public override void HandleCurrencyChange(CurrencyModel currency)
        {
        }

        #region Events
        public ViewAction GetCustomerCommand { get; set; }
        #endregion

        #region Public Properties
        public PaymentMethod CustomerDefaultPaymentMethod
        {
            get { return _customerDefaultPaymentMethod; }
            set
            {
                _customerDefaultPaymentMethod = value;
                // Only the display text is notified.
                NotifyChanged(() => DefaultPaymentMethodDisplay);
            }
        }

        public string DefaultPaymentMethodDisplay
        {
            // Returns empty for None; otherwise underscores in the enum name become spaces.
            get { return CustomerDefaultPaymentMethod == PaymentMethod.None ? string.Empty : CustomerDefaultPaymentMethod.ToString().Replace("_", " "); }
        }

        public CustomerListDataViewModel SelectedCustomer
        {
            get { return _selectedCustomer; }
            set
            {
                _selectedCustomer = value;
                // Every display property below is computed from SelectedCustomer, so each one is
                // notified here.
                NotifyChanged(() => SelectedCustomer);
                NotifyChanged(() => SelectedCustomerNumberDisplay);
                NotifyChanged(() => SelectedCustomerAddressDisplay);
                NotifyChanged(() => SelectedCustomerNameDisplay);
                NotifyChanged(() => SelectedCustomerPhoneDisplay);
                NotifyChanged(() => SelectedCustomerInfoDisplay);
            }
        }

        public string SelectedCustomerAddressDisplay
        {
            get
            {
                // Empty parts are skipped along with their separators, e.g. Address1 A, City C,
                // State S and Zip Z give "A", a line break, then "C, S Z".
                var address = string.Empty;
                if (!string.IsNullOrEmpty(SelectedCustomer.Address1)) address += SelectedCustomer.Address1;
                if (!string.IsNullOrEmpty(SelectedCustomer.Address2)) address += "\r\n" + SelectedCustomer.Address2;
                if (!string.IsNullOrEmpty(SelectedCustomer.City)) address += "\r\n" + SelectedCustomer.City;
                if (!string.IsNullOrEmpty(SelectedCustomer.State)) address += ", " + SelectedCustomer.State;
                if (!string.IsNullOrEmpty(SelectedCustomer.Zip)) address += " " + SelectedCustomer.Zip;
                return address;
            }
        }
        public string SelectedCustomerInfoDisplay
        {
            get
            {
                // Each part goes on its own line. The name part is never empty because it contains
                // at least the joining space, so it is always appended; an empty address makes the
                // result start with a line break.
                var address = string.Empty;
                if (!string.IsNullOrEmpty(SelectedCustomerAddressDisplay)) address += SelectedCustomerAddressDisplay;
                if (!string.IsNullOrEmpty(SelectedCustomerNameDisplay)) address += "\r\n" + SelectedCustomerNameDisplay;
                if (!string.IsNullOrEmpty(SelectedCustomerPhoneDisplay)) address += "\r\n" + SelectedCustomerPhoneDisplay;
                return address;
            }
        }

        public string SelectedCustomerNameDisplay
        {
            get { return SelectedCustomer.FirstName + " " + SelectedCustomer.LastName; }
        }

        public string SelectedCustomerNumberDisplay
        {
            // Only an exactly empty number shows as empty; e.g. "1001" shows as "#1001".
            get { return SelectedCustomer.CustomerNumber != string.Empty ? "#" + SelectedCustomer.CustomerNumber : string.Empty; }
        }

        public string SelectedCustomerPhoneDisplay
        {
            get
            {
                var telephone = SelectedCustomer.Phone;
                // Whether " x" plus the extension is added depends only on Phone, e.g. phone P and
                // extension E give "P xE".
                if (!string.IsNullOrEmpty(SelectedCustomer.Phone)) telephone += " x" + SelectedCustomer.Extension;
                return telephone;
            }
        }

        /// <summary>
        /// Neither this property nor TicketCollection raises change notifications; tickets update
        /// in place through Clear and Add.
        /// </summary>
        public TicketListDataViewModel SelectedTicket
        {
            get { return _selectedTickets; }
            set { _selectedTickets = value; }
        }

        public ObservableCollection<TicketListDataViewModel> TicketCollection
        {
            get { return _ticketCollection; }
            set { _ticketCollection = value; }
        }
        #endregion

        #region Private Properties
        private bool CustomerSelected
        {
            get
            {
                // Feeds the Pay Selected action's can-execute check, which is re-queried by
                // InvalidateAllActions after a lookup.
                return SelectedCustomer.Id != Guid.Empty;
            }
        }
        #endregion

        #region Public Methods
        public void LoadActions()
        {
            // Can-execute checks only that a customer is chosen; a missing ticket is handled
            // inside PreparePayment, which returns without doing anything.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PaySelectedButtonText), false, (a, o) => PreparePayment(),
                (a, o) => CustomerSelected, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Yes"));
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            // Not added to Actions, so it appears only where the view uses this property.
            GetCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetCustomerButtonText), false, (a, o) => GetCustomer());
        }
        #endregion

        #region Service Calls
        private static GetCustomerDefaultPaymentResponse GetCustomerDefaultPayment(GetCustomerDefaultPaymentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerDefaultPayment(request)) as GetCustomerDefaultPaymentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCustomerDefaultPaymentResponse>();
            }
            return response;
        }

        private static GetTicketPayListByCustomerResponse GetTicketPayListByCustomer(GetTicketPayListByCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketPayListByCustomer(request)) as GetTicketPayListByCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketPayListByCustomerResponse>();
            }
            return response;
        }
        #endregion

        #region Events
        private void GetCustomer()
        {
            var callbacks = new ViewResultEventSinks();
            callbacks.ViewClosed += GetCustomerClosed;
            // The anonymous object passes the lookup type as the action's parameter.
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { customerLookUpType =  ContactLookupType.ByTypeAndKeywordAndCustomerType }, callbacks);
        }

        private void GetCustomerClosed(object sender, ViewResultEventArgs args)
        {
            // The close is ignored unless the view's model is a lookup view model whose selection
            // is a CustomerListDataViewModel.
            if (!(args.ViewResult.Model is Customer.CustomerLookupViewModel model)) return;
            if (!(model.SelectedCustomer is CustomerListDataViewModel selectedCustomer)) return;
            // The customer is stored first because both asynchronous requests read
            // SelectedCustomer.Id when they build their requests.
            SelectedCustomer = selectedCustomer;
            GetCustomerDefautPaymentMethod();
            LoadData();
            InvalidateAllActions();
        }

        private void GetCustomerDefautPaymentMethod()
        {
            AsyncWorker.Execute(() => GetCustomerDefaultPayment(new GetCustomerDefaultPaymentRequest {CustomerId = SelectedCustomer.Id}),
            (response) =>
            {
                if (response.Success)
                {
                    CustomerDefaultPaymentMethod = response.DefaultPaymentMethod;
                }
                else
                {
                    // Failure here shows a message box, while a failed ticket load only posts a
                    // status message.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }           
            }, this);
        }

        private void LoadData()
        {
            AsyncWorker.Execute(() => GetTicketPayListByCustomer(new GetTicketPayListByCustomerRequest { CustomerId = SelectedCustomer.Id }),
            (response) =>
            {
                if (response.Success)
                {  
                    // The list is cleared only on success, so a failed reload keeps the previous
                    // tickets.
                    TicketCollection.Clear();
                    // If the base class's currency load has not yet filled CurrencyCollection,
                    // there is no match and the fallback code is "".
                    var selectedCurrency = CurrencyCollection.FirstOrDefault(c => c.Id == YardOptions.CurrencyId);
                    var defaultCurrencyCode = selectedCurrency != null ? selectedCurrency.Code : "";
                    foreach (var t in response.TicketIdList)
                    {
                        // Tickets with an empty currency code take the yard currency's code, and
                        // tickets with a null CurrencyId take YardOptions.CurrencyId.
                        TicketCollection.Add(new TicketListDataViewModel
                        {
                             Id = t.Id,
                             TicketHeaderStatus = t.TicketHeaderStatus,
                             TicketNumber = t.TicketNumber,
                             Amount = t.Amount,
                             DateCreated = t.DateCreated,
                             CurrencyCode = t.CurrencyCode != "" ? t.CurrencyCode : defaultCurrencyCode,
                             CurrencyId = t.CurrencyId ?? YardOptions.CurrencyId,
                        });
                    }                       
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, type: ApplicationStatus.Error);
                }
            }, this);
        }
        #endregion

        #region Private Methods
        private void PreparePayment()
        {
            if (SelectedTicket == null) return; 
            // The drawer is loaded for the ticket's currency; payment continues only through the
            // callback, and only when the callback reports success.
            DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, SelectedTicket?.CurrencyId ?? YardOptions.CurrencyId);
        }

        private void HandleLoadCashDrawerResponse(bool success)
        {
            if (success)
            {                 
                PaySelected();
            }
        }

        private void PaySelected()
        {
            var callbacks = new ViewResultEventSinks();
            callbacks.ViewClosed += PaySelectedClosed;
            // The PayTicket action receives only the selected ticket's Id.
            Controller.Action("TicketPay", "PayTicket", new { ticketId = SelectedTicket.Id }, callbacks);
        }

        private void PaySelectedClosed(object sender, ViewResultEventArgs args)
        {
            // The list is reloaded whatever the payment view returns, so it reflects any status
            // changes made there.
            LoadData();
        }
        #endregion
    }
    #endregion
}
