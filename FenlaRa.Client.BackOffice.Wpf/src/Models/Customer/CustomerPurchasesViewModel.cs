/*
 * Lets a user pick a customer, then fetches and shows that customer's purchase tickets for a date
 * range. The constructor builds the quick-date list, sort options and actions, and selecting the
 * first sort option already runs a sort on the empty ticket list. Choosing a customer through the
 * lookup view ends in RefreshCustomerInfo, which sets CustomerId and the display name. The Update
 * action runs LoadTickets on a background worker, rebuilds Tickets from the service response and
 * reapplies the current sort. Selection and sort state live in properties that notify the view,
 * and the commands read those same properties.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;
using TicketListInformation = FenlaRa.Service.Contracts.BackOffice.TicketListInformation;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// View model behind the customer purchases screen, exposing commands, sort choices and the
    /// ticket list to the bound view.
    /// </summary>
    public class CustomerPurchasesViewModel : ViewModel
    {
        #region Constructor, Destructor

        /// <summary>
        /// The order of steps matters: Tickets must exist before LoadSortTicketOptions, because
        /// selecting the first sort option sorts Tickets at once. SortTicketOptionsCollection must
        /// be created before it is filled. LoadActions runs last, so SelectTicketCmd is still null
        /// when SelectedTicket is set here, which the LoadSelectedTicketIsEnabled setter allows
        /// for.
        /// </summary>
        public CustomerPurchasesViewModel()
        {
            Labels = new CustomerPurchasesLabels();
            CustomerId = Guid.Empty;
            StartDate = DateTime.Now; ;
            EndDate = DateTime.Now; ;
            Tickets = new ObservableCollection<TicketExtendedListDataViewModel>();
            SelectedTicket = new TicketExtendedListDataViewModel();
            LoadQuickDates();
            SortTicketOptionsCollection = new ObservableCollection<string>();            
            LoadSortTicketOptions();            
            LoadActions();
            
        }

        #endregion Constructor, Destructor

        #region Public Properties

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                NotifyChanged("CompanyName");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notice; LoadTickets reads it both when starting a
        /// request and when the result arrives.
        /// </summary>
        public Guid CustomerId { get; set; }

        public ViewAction CustomerLoadTickets { get; set; }

        public ViewAction CustomerSearchCmd { get; set; }

        public string CustomerSearchToolTip
        {
            get { return CUSTOMER_SEARCH_TOOL_TIP; }
        }

        public DateTime EndDate
        {
            
            get
            {
                return _endDate;
                
            }
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        public CustomerPurchasesLabels Labels { get; set; }

        /// <summary>
        /// The early return means InvalidateCanExecute and the change notice fire only on a real
        /// change. The null check covers the constructor, where this runs before LoadActions has
        /// created the command.
        /// </summary>
        public bool LoadSelectedTicketIsEnabled
        {
            get { return _loadSelectedTicketIsEnabled; }
            set
            {
                // Skip the refresh when nothing changed.
                if (value == _loadSelectedTicketIsEnabled) return;
                _loadSelectedTicketIsEnabled = value;
                if (SelectTicketCmd != null)
                {
                    SelectTicketCmd.InvalidateCanExecute();
                }
                NotifyChanged("LoadSelectedTicketIsEnabled");                
            }
        }

        public bool LoadTicketsIsEnabled
        {
            get { return _loadTicketsIsEnabled; }
            set
            {
                _loadTicketsIsEnabled = value;
                NotifyChanged("LoadTicketsIsEnabled");      
            }
        }


        public ObservableCollection<QuickDate> QuickDates { get; set; }

        /// <summary>
        /// Assumes a non-null value, since the setter marks the new item as selected straight away.
        /// It does not clear IsSelected on the previous item.
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                
                NotifyChanged("SelectedQuickDate");
            }
        }

        /// <summary>
        /// Spaces are removed and the result is parsed case-insensitively into SortTicketOptions,
        /// so a text like "Ticket Date" becomes "TicketDate" and maps to TicketDate. A text with no
        /// matching member makes Enum.Parse throw. Every assignment re-sorts Tickets immediately.
        /// </summary>
        public string SelectedSortTicketOption
        {
            get { return _selectedSortTicketOption; }
            set
            {                
                _selectedSortTicketOption = value.Replace(" ", "");
                SortTicketCriteria = (SortTicketOptions)Enum.Parse(typeof (SortTicketOptions), _selectedSortTicketOption, true);
                SortTickets(SortTicketCriteria);
                NotifyChanged("SelectedSortTicketOption");
            }
        }

        /// <summary>
        /// The selection enables View Ticket only when it is non-null and carries a non-empty Id,
        /// so a cleared selection disables the command.
        /// </summary>
        public TicketExtendedListDataViewModel SelectedTicket
        {
            get { return _selectedTicket; }
            set
            {
                _selectedTicket = value;
                NotifyChanged("SelectedTicket");
                // The null test comes first, so _selectedTicket.Id is read only for a real ticket.
                LoadSelectedTicketIsEnabled = value != null && _selectedTicket.Id != Guid.Empty;
            }
        }

        public ViewAction SelectTicketCmd { get; set; }

        public SortTicketOptions SortTicketCriteria
        {
            get { return _sortCriteria; }

            set
            {
                _sortCriteria = value;
                NotifyChanged("SortTicketCriteria");
            }

        }

        public ObservableCollection<string> SortTicketOptionsCollection { get; set; }      

        public DateTime StartDate
        {            
            get
            {                
                return _startDate;                
            }
            set
            {
                _startDate = value;
                               

                NotifyChanged("StartDate");
            }
        }

        public ObservableCollection<TicketExtendedListDataViewModel> Tickets { get; set; }

        public ViewAction TicketSortByCommodityNumber { get; set; }

        public ViewAction TicketSortByDescription { get; set; }

        public ViewAction TicketSortByTicketDate { get; set; }

        public ViewAction TicketSortByTicketNumber { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The handler is attached before the lookup view opens, so the view's closing result
        /// reaches RefreshCustomerInfo.
        /// </summary>
        public void CustomerLookup(ContactLookupType contactLookupType)
        {
            var resultSink = new ViewResultEventSinks();
                 
            resultSink.ViewClosed += RefreshCustomerInfo;
           
            Controller.Action("Customer", "CustomerLookup",
                              new ActionParameter<ContactLookupType>(contactLookupType), resultSink
                );
        }

        public void LoadData(Guid customerKey)
        {
            
        }

        /// <summary>
        /// Sets the display name and enables ticket loading, then picks the AllDates quick date if
        /// the list has one. It does not fetch tickets; that happens only through LoadTickets.
        /// </summary>
        public void LoadData(CustomerListDataViewModel customer)
        {
            CompanyName = Helper.GetCustomerName(new BasicCustomerInformation
                                            {
                                                Company = customer.Company,
                                                FirstName = customer.FirstName,
                                                LastName = customer.LastName
                                            });            
            
            LoadTicketsIsEnabled = true;
            
            // LoadTicketsIsEnabled was just set to true, so this branch always runs.
            if (LoadTicketsIsEnabled)
            {

                var qd =
                    QuickDates.FirstOrDefault(
                        t => t.QdType == QuickDateType.AllDates);

                if (qd != null)
                {
                    SelectedQuickDate = qd;
                }
            }
        }

        public void LoadQuickDates()
        {
            if (QuickDates == null)
            {
                QuickDates = new ObservableCollection<QuickDate>();
            }

            // Replaces the collection with a new instance, whatever the earlier check created.
            QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
        }

        /// <summary>
        /// Opens the shared purchase ticket view for the selected ticket's Id; reachable through
        /// SelectTicketCmd, whose can-execute test needs a non-empty Id.
        /// </summary>
        public void LoadSelectedTicket()
        {
            Controller.Action("Shared", "PurchaseTicket",
                              new ActionParameter<Guid>(SelectedTicket.Id), null);
        }

        #endregion Public methods

        #region Private Methods

        /// <summary>
        /// A null reply from the service call is swapped for a populated null response, so the
        /// LoadTickets callback can read Success and FailureInformation without its own null check.
        /// </summary>
        private static GetTicketListResponse GetTicketListByCustomer(GetTicketListByCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketListByCustomer(request), false) as GetTicketListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketListResponse>();
            }

            return response;
        }

        /// <summary>
        /// Creates the commands exposed as properties. Only View Ticket, the optional View Pix and
        /// Close go into Actions, in that order; the search, update and sort commands are reached
        /// only through their properties.
        /// </summary>
        private void LoadActions()
        {
            CustomerSearchCmd = new ViewAction("Select Customer", false,
                                           (a, o) => { CustomerLookup(ContactLookupType.Both); }

                   );

            CustomerLoadTickets = new ViewAction("Update", false,
                                           (a, o) => { LoadTickets(); }

                   );

            // Can-execute reads LoadSelectedTicketIsEnabled, which is why that setter calls
            // InvalidateCanExecute on each change.
            SelectTicketCmd = new ViewAction("View Ticket", false,
                                          (a, o) =>
                                          {
                                              LoadSelectedTicket();
                                          },
                                          (a, o) =>
                                              {
                                                  return LoadSelectedTicketIsEnabled;
                                              }
                    )
                {
                    ImageName = "CODE.Framework-Icon-Page2"
                };


            TicketSortByTicketNumber = new ViewAction("Sort by Ticket #", false,
                                           (a, o) => { SortTickets(SortTicketOptions.TicketNumber); }

                   );
            TicketSortByTicketDate = new ViewAction("Sort by Ticket Date", false,
                                           (a, o) => { SortTickets(SortTicketOptions.TicketDate); }

                   );
            TicketSortByCommodityNumber = new ViewAction("Sort by Commodity #", false,
                                           (a, o) => { SortTickets(SortTicketOptions.CommodityNumber); }

                   );
            TicketSortByDescription = new ViewAction("Sort by Ticket Description", false,
                                           (a, o) => { SortTickets(SortTicketOptions.Description); }

                   );
            
            
            

            Actions.Add(SelectTicketCmd);
            
            // View Pix is added only when the setting allows picture access at build time; its
            // can-execute checks the same setting again each time it is queried.
            if (ComputerSettings.AllowBuyPictureAccess)
            {
                Actions.Add(new ViewAction("View Pix", false, (a, o) =>
                {
                    ViewPicture();
                }, (a, o) =>
                {
                    return ComputerSettings.AllowBuyPictureAccess;
                })
                                {
                                    ImageName = "CODE.Framework-Icon-Pictures"
                                });
            }

            Actions.Add(new CloseCurrentViewAction(this, "Close"));


        }

        /// <summary>
        /// Fills the sort option texts and selects the first one, which goes through the
        /// SelectedSortTicketOption setter and sets SortTicketCriteria.
        /// </summary>
        private void LoadSortTicketOptions()
        {
            foreach (var entry in EnumHelper.GetEnumInformation<SortTicketOptions>())
            {
                SortTicketOptionsCollection.Add(entry.DisplayText);
            }

            if (SortTicketOptionsCollection.Count > 0) SelectedSortTicketOption = SortTicketOptionsCollection[0];
        }

        /// <summary>
        /// CustomerId is copied to a local so the callback can compare it with the current value.
        /// If the customer changed while the request ran, the result is dropped and does not
        /// overwrite the list for the newer customer. StartDate and EndDate are read when the
        /// worker lambda runs, not copied first.
        /// </summary>
        private void LoadTickets()
        {
            
             var customerId = CustomerId;
             AsyncWorker.Execute(() => GetTicketListByCustomer(new GetTicketListByCustomerRequest
                                                                   {
                                                                       CustomerId = customerId,
                                                                       StartDate = StartDate,
                                                                       EndDate = EndDate
                                                                   }),

                                 (response) =>
                                     {
                                         if (customerId != CustomerId) return;
                                         // Success replaces the whole list; failure leaves the old
                                         // tickets in place and shows the failure text.
                                         if (response.Success)
                                         {
                                             Tickets.Clear();
                                             foreach (var ticketListInformation in response.Tickets)
                                             {
                                                // The thumbnail is loaded from disk for every
                                                // ticket, and the result is null when no file
                                                // exists.
                                                var image = ThumbnailImage(ticketListInformation.TicketNumber);
                                                 
                                                 Tickets.Add(new TicketExtendedListDataViewModel
                                                                  {
                                                                      Id = ticketListInformation.Id,
                                                                      CustomerId = ticketListInformation.CustomerId,
                                                                      CompanyName = CompanyName,
                                                                      Description1 = @"Total : $" + ticketListInformation.TicketTotal,
                                                                      Date = ticketListInformation.DateCreated,
                                                                      TicketNumber = ticketListInformation.TicketNumber,
                                                                      TicketImage = image,
                                                                      Description2 = ticketListInformation.TicketStatus.ToString()
                                                                  });
                                             }
                                             // The current sort choice is applied again after a
                                             // reload.
                                             SortTickets(SortTicketCriteria);
                                         }
                                         else
                                         {
                                             MessageBoxHelper.ShowError(response.FailureInformation);
                                         }
                                     },
                                 this, ModelStatus.Loading);
        }

        /// <summary>
        /// Reacts only when the closed view is a customer lookup that returned a customer with
        /// contact type Both; any other result leaves the screen unchanged. The old tickets are
        /// cleared before the new customer is set, so no list from the earlier customer stays
        /// visible.
        /// </summary>
        private void RefreshCustomerInfo(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerLookupViewModel;
            if (viewModel == null) return;

            var customer = viewModel.SelectedCustomer;
            var contactType = viewModel.ContactType;

            if (customer != null && contactType == ContactLookupType.Both)
            {
                Tickets.Clear();
                CustomerId = customer.Id;
                LoadData(customer);

            }
        }

        /// <summary>
        /// ObservableCollection has no in-place sort, so the ordered copy is made first and then
        /// written back with Clear and Add, keeping the same item instances. CommodityNumber has no
        /// case of its own and falls to default, ordering by ticket number.
        /// </summary>
        private void SortTickets(SortTicketOptions sort)
        {
            switch (sort)
            {
                case SortTicketOptions.TicketNumber:
                default:
                    {
                        var list = Tickets.OrderBy(customerTicketDataViewModel => customerTicketDataViewModel.TicketNumber).ToList();
                        Tickets.Clear();
                        foreach (var val in list)
                        {
                            Tickets.Add(val);                            
                        }
                        break;

                    }
                    
                case SortTicketOptions.TicketDate:

                    {
                        var list = Tickets.OrderBy(customerTicketDataViewModel => customerTicketDataViewModel.Date).ToList();
                        Tickets.Clear();
                        foreach (var val in list)
                        {
                            Tickets.Add(val);                            
                        }
                        break;

                    }
                    

                // Description1 holds text such as "Total : $100", so this orders the strings
                // character by character: "Total : $100" comes before "Total : $20".
                case SortTicketOptions.Description:

                    {
                        var list = Tickets.OrderBy(customerTicketDataViewModel => customerTicketDataViewModel.Description1).ToList();
                        Tickets.Clear();
                        foreach (var val in list)
                        {
                            Tickets.Add(val);                            
                        }
                        break;

                    }
                    
            }

          
        }

        /// <summary>
        /// Builds the file path as the thumbnail folder plus "\SD", the ticket number and ".jpg";
        /// for ticket 1234 that is "&lt;folder&gt;\SD1234.jpg". A missing file or a load failure
        /// yields null, and a failure is logged.
        /// </summary>
        private BitmapImage ThumbnailImage(long ticketNumber)
        {
            var thumbPath = YardOptions.JpeggerThumbnailImagesPath;
            if (!File.Exists(thumbPath + "\\SD" + ticketNumber + ".jpg")) return null;

            try
            {
                _bitmapImage = new BitmapImage(new Uri(thumbPath + "\\SD" + ticketNumber + ".jpg"));
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
                return null;
            }
            return _bitmapImage;
        }

        /// <summary>
        /// Passes the Ids of all listed tickets, in their current sort order, to the picture
        /// viewer.
        /// </summary>
        private void ViewPicture()
        {
            Jpegger.ViewPicturesByTicketId(Tickets.Select(tkt => tkt.Id).ToList());
            

        }

        #endregion Private Methods

        #region Private Variables

        /// <summary>
        /// Holds the most recently loaded thumbnail; each ticket still gets its own BitmapImage
        /// instance.
        /// </summary>
        private BitmapImage _bitmapImage;
        private const string CUSTOMER_SEARCH_TOOL_TIP = "Search for an existing customer";
        private string _companyName;
        
        private DateTime _endDate;
        private bool _loadSelectedTicketIsEnabled;
        private bool _loadTicketsIsEnabled;
        private QuickDate _selectedQuickDate;
        private string _selectedSortTicketOption = string.Empty;
        private TicketExtendedListDataViewModel _selectedTicket;
       
        private SortTicketOptions _sortCriteria;
        private DateTime _startDate;

        #endregion Private Variables

        #region public enums

        /// <summary>
        /// The switch in SortTickets handles TicketNumber, TicketDate and Description;
        /// CommodityNumber falls to the ticket number order.
        /// </summary>
        public enum SortTicketOptions
        {
            TicketNumber,
            TicketDate,
            CommodityNumber,
            Description
        }

        #endregion public enums

        
    }

    
}
