/*
 * Backs a screen that lists purchase tickets for one commodity over a date range. The constructor
 * sets defaults, builds the quick-date list and the sort options, and creates the commands last.
 * The user picks a commodity through a lookup view, whose close event feeds LoadData. The Update
 * command then fetches tickets from the back-office service on a worker and fills Tickets with one
 * thumbnail per ticket. Tickets is the collection that loading, sorting, picture viewing and
 * ticket selection all share, and each reload or sort change rebuilds it in the chosen order.
 */
using System;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Models;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System.Windows.Media.Imaging;
using System.IO;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    public class CommodityPurchasesViewModel : ViewModel
    {
        #region Sort Ticket Properties

        /// <summary>
        /// The member names double as the sort option strings: SelectedSortTicketOption strips
        /// spaces from the chosen text and parses it against these names ignoring case, so renaming
        /// a member changes which texts are accepted.
        /// </summary>
        public enum SortTicketOptions
        {
            TicketNumber,
            TicketDate,
            CommodityNumber,
            Description
        }

        #endregion

        #region Actions
        /// <summary>
        /// Only SelectTicketCmd, the optional pictures action and Close go into Actions; the
        /// search, update and sort commands are exposed only as properties for the view to bind.
        /// This runs last in the constructor, so the commands are null while earlier setup code
        /// sets properties.
        /// </summary>
        private void LoadActions()
        {
            #region CommoditySearchCmd
            CommoditySearchCmd = new ViewAction("Select Commodity",
                execute: (a, o) => CommodityLookup());
            #endregion
            #region LoadTicketsCmd


            CommodityLoadTickets = new ViewAction("Update",
                execute: (a, o) => LoadTickets());

            #endregion
            #region SelectTicketCmd
            SelectTicketCmd = new ViewAction("View Ticket",
                execute: (a, o) => LoadSelectedTicket(),
                canExecute: (a, o) => LoadSelectedTicketIsEnabled,
                brushResourceKey: "CODE.Framework-Icon-Page2");
            #endregion
            #region SortTicket Command

            TicketSortByTicketNumber = new ViewAction("Sort by Ticket #",
                execute: (a, o) => SortTickets(SortTicketOptions.TicketNumber));

            TicketSortByTicketDate = new ViewAction("Sort by Ticket Date",
                execute: (a, o) => SortTickets(SortTicketOptions.TicketDate));

            TicketSortByCommodityNumber = new ViewAction("Sort by Commodity #",
                execute: (a, o) => SortTickets(SortTicketOptions.CommodityNumber));

            TicketSortByDescription = new ViewAction("Sort by Ticket Description",
                execute: (a, o) => SortTickets(SortTicketOptions.Description));

            #endregion
            Actions.Add(SelectTicketCmd);
            // The setting is read once here, so the pictures action exists only if access was
            // allowed when the model was built; its canExecute then reads the same setting on
            // every query.
            if (ComputerSettings.AllowBuyPictureAccess)
            {
                #region View Pix Cmd
                Actions.Add(new ViewAction("View Pix",
                    execute: (a, o) => ViewPictures(),
                    canExecute: (a, o) => ComputerSettings.AllowBuyPictureAccess,
                    brushResourceKey: "CODE.Framework-Icon-Pictures"));
                #endregion
            }
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        #endregion
        #region Label Properties
        public CommodityPurchasesLabels Labels { get; set; }
        #endregion
        #region Public Commands

        public ViewAction CommoditySearchCmd { get; set; }
        public ViewAction CommodityLoadTickets { get; set; }
        public ViewAction SelectTicketCmd { get; set; }
        public ViewAction TicketSortByTicketNumber { get; set; }
        public ViewAction TicketSortByTicketDate { get; set; }
        public ViewAction TicketSortByCommodityNumber { get; set; }
        public ViewAction TicketSortByDescription { get; set; }

        #endregion
        #region public properties
        /// <summary>
        /// Stays Guid.Empty until a commodity is picked through the lookup; LoadTickets sends it to
        /// the service as it stands.
        /// </summary>
        public Guid CommodityId { get; set; }
        const string COMMODITY_SEARCH_TOOL_TIP = "Search for an existing Commodity";
        public string CommoditySearchToolTip { get { return COMMODITY_SEARCH_TOOL_TIP; } }

        string _commodityName;
        public string CommodityName
        {
            get
            {
                return _commodityName;
            }
            set
            {
                _commodityName = value;
                NotifyChanged("CommodityName");
            }
        }

        DateTime _startDate;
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

        DateTime _endDate;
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

        bool _loadTicketsIsEnabled;
        public bool LoadTicketsIsEnabled
        {
            get
            {
                return _loadTicketsIsEnabled;
            }
            set
            {
                _loadTicketsIsEnabled = value;
                NotifyChanged("LoadTicketsIsEnabled");
            }
        }

        bool _loadSelectedTicketIsEnabled;
        public bool LoadSelectedTicketIsEnabled
        {
            get
            {
                return _loadSelectedTicketIsEnabled;
            }
            set
            {
                // Setting the same value again does nothing; a real change asks the bound command
                // to query canExecute again. The null check covers the constructor, which sets
                // SelectedTicket before LoadActions creates SelectTicketCmd.
                if (value != _loadSelectedTicketIsEnabled)
                {
                    _loadSelectedTicketIsEnabled = value;
                    if (SelectTicketCmd != null)
                        SelectTicketCmd.InvalidateCanExecute();
                    NotifyChanged("LoadSelectedTicketIsEnabled");
                }
            }
        }

        public ObservableCollection<TicketExtendedListDataViewModel> Tickets { get; set; }

        TicketExtendedListDataViewModel _selectedTicket;
        public TicketExtendedListDataViewModel SelectedTicket
        {
            get
            {
                return _selectedTicket;
            }
            set
            {
                _selectedTicket = value;
                NotifyChanged("SelectedTicket");
                // Viewing a ticket is allowed only for a non-null ticket whose Id is not
                // Guid.Empty.
                LoadSelectedTicketIsEnabled = value != null && _selectedTicket.Id != Guid.Empty;
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }
        QuickDate _selectedQuickDate;
        public QuickDate SelectedQuickDate
        {
            get
            {
                return _selectedQuickDate;
            }
            set
            {
                _selectedQuickDate = value;
                // Marks the chosen quick date itself as selected, so the setter needs a non-null
                // value.
                _selectedQuickDate.IsSelected = true;
                NotifyChanged("SelectedQuickDate");
            }
        }

        public ObservableCollection<string> SortTicketOptionsCollection { get; set; }

        string _selectedSortTicketOption = string.Empty;
        public string SelectedSortTicketOption
        {
            get
            {
                return _selectedSortTicketOption;
            }
            set
            {
                // Example: "Ticket Date" becomes "TicketDate" and parses to
                // SortTicketOptions.TicketDate. The value must be non-null and, with spaces
                // removed, match a member name ignoring case, or Enum.Parse throws. Choosing an
                // option re-sorts Tickets at once.
                _selectedSortTicketOption = value.Replace(" ", "");
                SortTicketCriteria = (SortTicketOptions)Enum.Parse(typeof(SortTicketOptions), _selectedSortTicketOption, true);
                SortTickets(SortTicketCriteria);
                NotifyChanged("SelectedSortTicketOption");
            }
        }

        /// <summary>
        /// Derived from ShowProgress alone; the ShowProgress setter raises this property's change
        /// notice as well.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                if (!ShowProgress)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        bool _showProgress;
        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        SortTicketOptions _sortCriteria;
        public SortTicketOptions SortTicketCriteria
        {
            get
            {
                return _sortCriteria;
            }
            set
            {
                _sortCriteria = value;
                NotifyChanged("SortTicketCriteria");
            }
        }
        #endregion
        public CommodityPurchasesViewModel()
        {
            Labels = new CommodityPurchasesLabels();
            CommodityId = Guid.Empty;
            // Both dates start at the current date and time, time of day included, until the view
            // changes them.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            Tickets = new ObservableCollection<TicketExtendedListDataViewModel>();
            SelectedTicket = new TicketExtendedListDataViewModel();
            LoadQuickDates();
            SortTicketOptionsCollection = new ObservableCollection<string>();
            // LoadSortTicketOptions selects the first option, which sorts the still empty Tickets,
            // so Tickets and SortTicketOptionsCollection must both exist before this call.
            LoadSortTicketOptions();
            LoadActions();

        }

        #region QuickDate processing

        public void LoadQuickDates()
        {
            if (QuickDates == null)
            {
                // The list is built only while QuickDates is still null, so later calls keep the
                // existing list; this model is passed to GetDefaultList.
                QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();

            }
        }
        #endregion

        void LoadSortTicketOptions()
        {
            foreach (var item in EnumHelper.GetEnumInformation<SortTicketOptions>())
            {
                SortTicketOptionsCollection.Add(item.DisplayText);
            }
            // The first entry EnumHelper returns becomes the default sort, set through the
            // property so SortTicketCriteria follows it.
            if (SortTicketOptionsCollection.Count > 0)
                SelectedSortTicketOption = SortTicketOptionsCollection[0];
        }

        #region Load Tickets per Commodity

        public void LoadSelectedTicket()
        {
           // Opens the purchase ticket view for the selected ticket's Id; no result sinks are
           // attached, so nothing here refreshes when that view closes.
           CODE.Framework.Wpf.Mvvm.Controller.Action("Shared", "PurchaseTicket", new ActionParameter<Guid>(SelectedTicket.Id), null); 

        }


        public void CommodityLookup()
        {
            var sinks = new ViewResultEventSinks();
            // The commodity is read when the lookup view closes, not when Action returns.
            sinks.ViewClosed += RefreshCommodityInfo;
           
            Controller.Action("Commodity", "CommodityLookup", null, sinks);

        }

        void RefreshCommodityInfo(object sender, ViewResultEventArgs args)
        {
            // Returns without change if the result model is not a CommodityLookupViewModel or no
            // commodity was picked, so closing the lookup without a choice keeps the previous
            // commodity.
            var model = args.ViewResult.Model as CommodityLookupViewModel;
            if (model == null)
                return;
            var selectedCommodity = model.SelectedCommodity;
            if (selectedCommodity != null)
            LoadData(selectedCommodity);
        }

        public void LoadData(Guid commodityKey)
        {
        }

        public void LoadData(CommodityListDataViewModel commodity)
        {
            CommodityName = commodity.PrintDescription;
            CommodityId = commodity.Id;
            // A null PrintDescription is not equal to string.Empty, so it also enables loading; an
            // empty name disables it.
            LoadTicketsIsEnabled = CommodityName != string.Empty;
            if (LoadTicketsIsEnabled)
            {
                //pick first selection of Quickdate for equal to AllDates, otherwise quit
                var selectedQD = QuickDates.FirstOrDefault(t => t.QdType == QuickDateType.AllDates);
                // If no AllDates quick date exists, the quick-date selection stays as it was.
                if (selectedQD != null)
                {
                    SelectedQuickDate = selectedQD;
                    return;
                }
            }
        }

        #endregion

        #region Load Tickets
        #region Service calls

        static GetTicketsByCommodityResponse GetTicketsByCommodity(GetTicketsByCommodityRequest request)
        {
            // The as cast plus fallback turn a null or differently typed reply into the populated
            // null response, so callers can check Success without a null test.
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketsByCommodity(request)) as GetTicketsByCommodityResponse) ?? ServiceHelper.PopulateNullResponse<GetTicketsByCommodityResponse>();
        }

        #endregion
        private void LoadTickets()
        {
            // Tickets is cleared at once, before the request starts, so the list stays empty while
            // the request runs and remains empty if it fails.
            Tickets.Clear();

            // The first delegate runs the service call on the worker; the second receives its
            // response afterwards and is where Tickets is filled.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
                GetTicketsByCommodity(
                    new GetTicketsByCommodityRequest { CommodityId = CommodityId, StartDate = StartDate, EndDate = EndDate})
                , (response) =>
                {
                    if (response.Success)
                    {
                        foreach (var Ticket in response.Tickets)
                        {

                            // One file check and possible image load per ticket; a missing or
                            // unreadable thumbnail leaves TicketImage null.
                            BitmapImage bmpImg = ThumbnailImage(Ticket.TicketNumber);
                            
                            // Description1 carries the total as text, for example a total of 12.5
                            // gives "Total : $12.5" where the culture uses a decimal point, and it
                            // is the key for the Description sort.
                            Tickets.Add(new TicketExtendedListDataViewModel
                            {
                                Id = Ticket.Id,
                                CustomerId = Ticket.CustomerId,
                                CompanyName = Ticket.Company,
                                Description1 = "Total : $" + Ticket.TicketTotal.ToString(),
                                Date = Ticket.DateCreated,
                                TicketNumber = Ticket.TicketNumber,
                                TicketImage = bmpImg,
                                Description2 = Ticket.Company
                            });
                        }

                        // Loaded tickets come in service order; the current sort choice is
                        // applied again after a reload.
                        SortTickets(SortTicketCriteria);
                        NotifyChanged("Tickets");
                        
                        return;
                    }
                    // Only a failed response reaches this line, since the success branch returns.
                    Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this, ModelStatus.Processing);
        }

        BitmapImage ThumbnailImage(long ticketNumber)
        {
            var thumbnailPath = YardOptions.JpeggerThumbnailImagesPath;
            // Example: ticket 1234 gives SD1234.jpg, looked up in the thumbnail folder joined with
            // a backslash.
            var imageName = "SD" + ticketNumber + ".jpg";

            if (!File.Exists(thumbnailPath + "\\" + imageName)) return null;

                try
                {
                    // The loaded image is kept in _bitmapImage, which each call overwrites, so it
                    // holds only the latest thumbnail.
                    _bitmapImage = new BitmapImage(new Uri(thumbnailPath + "\\" + imageName));
                }
                catch (Exception ex)
                {
                    // Load errors are logged and yield null, so one bad file does not stop the
                    // ticket list from filling.
                    LoggingMediator.Log(ex, LogEventType.Exception);
                    return null;
                }
            
            return _bitmapImage;
        }

        BitmapImage _bitmapImage { get; set; }

        #endregion

        void ViewPictures()
        {
            // Sends the Ids of every loaded ticket in the current order, not just the selected
            // one.
            var photos = Tickets.Select(tkt => tkt.Id).ToList();
            Jpegger.ViewPicturesByTicketId(photos);
        }
        #region Sorting
        private void SortTickets(SortTicketOptions sort)
        {
            Func<TicketExtendedListDataViewModel, object> selector;
            // CommodityNumber has no case of its own and falls to the default, sorting by ticket
            // number like TicketNumber.
            switch (sort)
            {
                case SortTicketOptions.TicketDate:
                    selector = commodityTicketDataViewModel => commodityTicketDataViewModel.Date;
                    break;
                case SortTicketOptions.Description:
                    // Description1 is compared as text, so "Total : $100" sorts before "Total :
                    // $20".
                    selector = commodityTicketDataViewModel => commodityTicketDataViewModel.Description1;
                    break;
                default:
                    selector = commodityTicketDataViewModel => commodityTicketDataViewModel.TicketNumber;
                    break;
            }
            // OrderBy is stable, so tickets with equal keys keep their relative order; the sorted
            // copy is taken before Clear, and re-adding one by one raises a change notice per
            // item.
            var SortedTickets = Tickets.OrderBy(selector).ToList();
            Tickets.Clear();
            foreach (var Ticket in SortedTickets)
            {
                Tickets.Add(Ticket);
            }
        }
        #endregion
    }
}
