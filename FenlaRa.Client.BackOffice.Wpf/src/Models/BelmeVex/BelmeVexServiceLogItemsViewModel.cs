/*
 * Lists the tickets of a submission, built from either of two sources. The first constructor takes
 * a saved log, titles the view from its counts, and fills LogItems in the background from the
 * service. The second takes unsaved test transactions, turns each one into a row, and then looks
 * up each row's ticket header and customer one after another without waiting. InitializeData must
 * run first in both paths, because it creates the collection that the loaders add to. The toolbar
 * actions work on SelectedLogItem and do nothing for rows whose ticket or customer Id lookup has
 * not filled in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;


namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex
{
    /// <summary>
    /// Lists the tickets of one belmevex submission, or of a test run that has not been saved,
    /// with one row per ticket and toolbar actions to open the ticket, its pictures or the
    /// customer.
    /// </summary>
    public class BelmeVexServiceLogItemsViewModel : ViewModel
    {
        private readonly BelmeVexServiceLogViewModel _parent;

        private ObservableCollection<BelmeVexServiceLogItemViewModel> _logItems;
        private BelmeVexServiceLogItemViewModel _selectedLogItem;

        public BelmeVexServiceLogItemsViewModel(BelmeVexServiceLogViewModel parent)
        {
            _parent = parent;

            // The title has three lines: the submission's transfer date, then passed against total
            // item counts taken from the parent log.
            ViewTitle = $"Submission\n{_parent.TransferDate}\nPassed : {_parent.PassedCount} of {_parent.ItemCount}";

            //Data
            InitializeData();
            
            //Actions
            LoadActions();

            //Log Info
            LoadLogItems(parent.Id);
        }
        #region Constructors
        public BelmeVexServiceLogItemsViewModel(List<TransactionDataModel> transactions)
        {
            _parent = null;

            //Title
            ViewTitle = $"Testing\n{DateTime.Now}\nPassed : {transactions.Where(x => x.HasErrors == false).Count()} of {transactions.Count}";
            
            //Data
            InitializeData(transactions);
            // The constructor does not wait for these lookups. Names appear as Company, FirstName
            // and LastName are set, because those setters notify. The Ids are read only when an
            // action runs.
            GetAdditionalInfo();

            //Actions
            LoadActions();
        }

        #endregion //Constructors

        #region Public Properties

        public ObservableCollection<BelmeVexServiceLogItemViewModel> LogItems
        {
            get { return _logItems; }
            set
            {
                if (_logItems == value) return;
                _logItems = value;
                NotifyChanged("LogItems");
            }
        }

        public BelmeVexServiceLogItemViewModel SelectedLogItem
        {
            get { return _selectedLogItem; }
            set
            {
                // Unlike LogItems, there is no equality guard, so every assignment raises the
                // notification.
                _selectedLogItem = value;
                NotifyChanged("SelectedLogItem");
            }
        }
 
        #endregion //Public Properties

        #region Private / Helper

        public string ViewTitle { get; set; }

        /// <summary>
        /// Helper to Get More Details, Used for Transaction/Error List part of a Test
        /// </summary>
        async void GetAdditionalInfo()
        {
            // Each row waits for its ticket lookup and then its customer lookup before the next
            // row starts. If the ticket lookup fails, the customer lookup is skipped and both Ids
            // stay empty.
            foreach (BelmeVexServiceLogItemViewModel item in LogItems)
            {
                // A ticket number that could not be parsed was stored as -1, so it is sent here as
                // "-1".
                GetTicketHeaderByTicketNumberResponse ticket = await GetTicketHeaderByTicketNumber(new GetTicketHeaderByTicketNumberRequest() { YardId = YardOptions.YardId, TicketNumber = item.TicketNumber.ToString() });
                if (ticket.Success)
                {
                    item.TicketHeadId = ticket.TicketHead.Id;
                    item.CustomerId = ticket.TicketHead.CustomerId;

                    GetCustomerListInformationResponse customer = await GetCustomerListInformation(new GetCustomerListInformationRequest() { Id = ticket.TicketHead.CustomerId });
                    if (customer.Success)
                    {
                        item.Company = customer.Customer.Company;
                        item.FirstName = customer.Customer.FirstName;
                        item.LastName = customer.Customer.LastName;
                    }
                }
            }
        }

        #region Async Service Calls

        private static Task<GetTicketHeaderByTicketNumberResponse> GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request)
        {
            // The service call runs on a thread-pool task so the awaiting caller is not blocked.
            return Task.Run(() =>
            {
                var serviceHelper = new ServiceHelper();

                var response = serviceHelper.Call<IBackOfficeService>(service => service.GetTicketHeaderByTicketNumber(request)) as GetTicketHeaderByTicketNumberResponse;
                // A null result, or one that is not of the expected type after the as-cast, is
                // replaced by ServiceHelper.PopulateNullResponse instead of being returned as
                // null. This lets the caller go straight to checking Success.
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetTicketHeaderByTicketNumberResponse>();
                }
                return response;
            });
        }
        
        private static Task<GetCustomerListInformationResponse> GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            return Task.Run(() =>
            {
                var serviceHelper = new ServiceHelper();

                var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// This call is synchronous. It is only run as the background delegate of
        /// AsyncWorker.Execute in LoadLogItems.
        /// </summary>
        private static GetBelmeVexServiceLogItemsResponse GetBelmeVexServiceLogItems(GetBelmeVexServiceLogItemsRequest request)
        {
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetBelmeVexServiceLogItems(request)) as GetBelmeVexServiceLogItemsResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetBelmeVexServiceLogItemsResponse>();
            }
            return response;
        }
        #endregion //Async Service Calls

        #endregion //Private / Helper

        #region Data

        /// <summary>
        /// Used for Log Item, Uses generic information only (no name)
        /// </summary>
        private void InitializeData(List<TransactionDataModel> transactions = null)
        {
            // The collection is created even when transactions is null, because LoadLogItems adds
            // to it later.
            LogItems = new ObservableCollection<BelmeVexServiceLogItemViewModel>();

            if (transactions != null)
            {
                foreach (TransactionDataModel transaction in transactions)
                {
                    var builder = new StringBuilder();
                    // Each error goes on its own line. AppendLine leaves a trailing line break,
                    // and no errors gives an empty string.
                    foreach (var error in transaction.Errors)
                    {
                        builder.AppendLine(error);
                    }

                    // Input that cannot be parsed falls back to fixed values: for example, ticket
                    // number "ABC" becomes -1 and an unreadable paid date becomes
                    // DateTime.MinValue.
                    LogItems.Add(new BelmeVexServiceLogItemViewModel
                    {
                        HasErrors = transaction.HasErrors,
                        Errors = builder.ToString(),
                        TicketNumber = long.TryParse(transaction.TicketNumber, out long ticketNumber) ? ticketNumber : -1,
                        PaidDate = DateTime.TryParse(transaction.PaidDate, out DateTime paidDate) ? paidDate : DateTime.MinValue,
                        ReceiptNumber = transaction.ReceiptNumber
                    });
                }
            }
        }

        #endregion //Data

        #region Actions
      
        /// <summary>
        /// Adds Actions for Toolbar
        /// </summary>
        private void LoadActions()
        {
            //View the BuyTicket
            Actions.Add(new ViewAction("View Ticket", false, (IViewAction a, object o) => { LoadTicket(); }, iconUri: "CODE-Framework-Icon-View"));

            //Only Show if Allowed Access
            if (ComputerSettings.AllowBuyPictureAccess)
            {
                //Shows Ticket Picturse Using TicketNumber and Active Yard
                Actions.Add(new ViewAction("View Pictures", false, (IViewAction a, object o) => { DisplayPix(); }, iconUri: "CODE.Framework-Icon-Pictures"));
            }

            //View the Customer
            Actions.Add(new ViewAction("View Customer", true, (IViewAction a, object o) => { LoadCustomer(); }, iconUri: "CODE-Framework-Icon-Contact"));

            //Close the View Action
            Actions.Add(new CloseCurrentViewAction(this));
        }

        public void DisplayPix()
        {
            try
            {
                // If no row is selected, the member access throws inside the try and ends in the
                // same log entry and message.
                Jpegger.ViewPictureByTicketNumber(SelectedLogItem.TicketNumber, YardOptions.YardId);
            }
            catch(Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);

                Classes.Helpers.MessageBoxHelper.Show("View Pix unavailable.", string.Empty);
            }
        }

        //Action for Customer Information Button
        private void LoadCustomer()
        {
            if (SelectedLogItem == null) return;
            // An empty CustomerId means the customer is not known, for example when a test row's
            // lookups have failed or not finished.
            if (SelectedLogItem.CustomerId == Guid.Empty) return;

            // Opens the customer editor modally for the row's customer.
            Controller.Action("Customer", "EditModal", new { Id = SelectedLogItem.CustomerId }, null);
        }

        private void LoadLogItems(Guid logId)
        {
            AsyncWorker.Execute(
                () => GetBelmeVexServiceLogItems(new GetBelmeVexServiceLogItemsRequest() { LogId = logId }),
                response =>
                {
                    // A failed response adds no rows and shows nothing to the user.
                    if (response.Success)
                    {
                        // ReceiptNumber is a string, so the order is by text, not by number. For
                        // example, "9" comes before "10" in descending order.
                        foreach (var logItem in response.LogItems.OrderByDescending(x => x.ReceiptNumber))
                        {
                            var viewModel = new BelmeVexServiceLogItemViewModel();
                            // Mapper.Map copies the service item's matching properties onto the
                            // new row.
                            Mapper.Map(logItem, viewModel);

                            // ToLocalTime treats a date whose Kind is Unspecified as UTC. It
                            // leaves a date whose Kind is already Local unchanged.
                            viewModel.PaidDate = viewModel.PaidDate.ToLocalTime();

                            LogItems.Add(viewModel);
                        }
                    }
                });
        }

        //Action for Ticket Button
        private void LoadTicket()
        {
            if (SelectedLogItem == null) return;
            if (SelectedLogItem.TicketHeadId == Guid.Empty) return;

            // Opens the paid buy-ticket editor for the row's ticket header.
            Controller.Action("Buy", "EditPaid", new { Id = SelectedLogItem.TicketHeadId }, null);
        }
        #endregion //Actions
    }
}
