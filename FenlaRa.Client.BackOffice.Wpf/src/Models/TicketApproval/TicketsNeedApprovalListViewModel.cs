/*
 * Lists the tickets returned by the GetTicketsByApprovalUser service call for a date range and
 * lets the user select and approve them. Construction loads the quick dates and selects This
 * Month; that setter calls ShowAllMethod, which runs the service call on AsyncWorker. On success,
 * SetTicketCollection rebuilds Tickets and empties SelectedTickets. Toolbar actions work on
 * SelectedTickets: approving either opens the TicketApprovalEdit view or saves directly through
 * SaveTicketApprovalByTicketHeadId, and the list reloads after that view closes or after a
 * successful save. Thumbnails come from JPEG files on disk, keyed by ticket number.
 */
#region Usings

using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using System.Windows.Media.Imaging;
using System.IO;

#endregion Usings

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    public class TicketsNeedApprovalListViewModel : SearchViewModel
    {
        #region Fields

        private DateTime _startDate;
        private DateTime _endDate;
        private QuickDate _selectedQuickDate;

        /// <summary>
        /// SetTicketCollection replaces both collections with new instances after each successful
        /// load, so bindings follow the property notifications rather than these first instances.
        /// </summary>
        ObservableCollection<TicketExtendedListDataViewModel> _selectedTickets = new ObservableCollection<TicketExtendedListDataViewModel>();
        ObservableCollection<TicketExtendedListDataViewModel> _tickets = new ObservableCollection<TicketExtendedListDataViewModel>();

        #endregion Fields

        #region Constructor

        public TicketsNeedApprovalListViewModel()
            : base(AutoCompleteType.None, true)
        {
            // The list is driven by the date range instead of a search box; TriggerSearch and
            // ShowAllParent below do nothing.
            SearchVisibility = System.Windows.Visibility.Collapsed;
            // InitializeComponents already starts the first load through the SelectedQuickDate
            // setter, before any action is added.
            InitializeComponents();
            LoadActions();
        }

        #endregion Constructor

        public ObservableCollection<TicketExtendedListDataViewModel> SelectedTickets
        {
            get { return _selectedTickets; }
            set { _selectedTickets = value; NotifyChanged("SelectedTickets"); }
        }

        public ObservableCollection<TicketExtendedListDataViewModel> Tickets
        {
            get { return _tickets; }
            set { _tickets = value; NotifyChanged("Tickets"); }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; NotifyChanged("StartDate"); }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; NotifyChanged("EndDate"); }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        /// <summary>
        /// Assumes a non-null value, since the setter marks it selected. Each set starts a reload
        /// with the current StartDate and EndDate before the notification is raised.
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                ShowAllMethod();
                NotifyChanged("SelectedQuickDate");
            }
        }

        public CommodityPurchasesLabels Labels { get; set; }

        private void InitializeComponents()
        {
            Labels = new CommodityPurchasesLabels();
            LoadQuickDates();
            // Assigning through the property, not the field, is what triggers the initial load.
            SelectedQuickDate = QuickDates.FirstOrDefault(itm => itm.QdType == QuickDateType.ThisMonth);
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClearSelection), false, (a, o) => ClearSelection(), cssClass: "CODE.Framework-Icon-Sync"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll), false, (a, o) => SelectAll(), cssClass: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ApproveTickets), false, (a, o) => GetApproveTickets(), cssClass: "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ApproveSelected), false, (a, o) => ApproveSelected(), cssClass: "CODE.Framework-Icon-Yes"));
            // Clears the selection before closing the view.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => { ClearSelection(); Controller.CloseViewForModel(this); }, cssClass: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// Replaces the selection with every loaded ticket. The explicit notification covers
        /// bindings that watch the property rather than the collection.
        /// </summary>
        private void SelectAll()
        {
            SelectedTickets.Clear();

            foreach (var item in Tickets)
                SelectedTickets.Add(item);
            NotifyChanged("SelectedTickets");
        }

        private void GetApproveTickets()
        {
            // With nothing selected, no view is opened.
            if (!SelectedTickets.Any())
                return;

            var sinks = new ViewResultEventSinks();
            // When the edit view closes, the list reloads whatever was done there, which also
            // resets the selection.
            sinks.ViewClosed += (s, e) => Refresh();

            // The selected ticket ids are passed as a list inside an anonymous object to the
            // TicketApprovalEdit action.
            Controller.Action("TicketApproval", "TicketApprovalEdit",
                new { ticketIds = SelectedTickets.Select(t => t.Id).ToList() }, sinks);
        }

        private void Refresh()
        {
          ShowAllMethod();
        }

        public void LoadQuickDates()
        {
            // The list is built only once; later calls keep the existing list and its selection
            // state.
            if (QuickDates == null)
                QuickDates = (new QuickDate().GetDefaultList(this)).ConvertToObservableType<QuickDate, QuickDate>();
        }

        private void ClearSelection()
        {
            SelectedTickets.Clear();
            NotifyChanged("SelectedTickets");
        }

        private void ShowAllMethod()
        {
            // The lambda reads StartDate and EndDate when the worker runs it, not when
            // ShowAllMethod is called. On failure only a status message is shown and the current
            // Tickets stay as they were.
            AsyncWorker.Execute(
                     () => GetTicketsByApprovalUser(

                               new GetTicketsByApprovalUserRequest
                               {
                                   StartDate = this.StartDate,
                                   EndDate = this.EndDate
                               }),
                    response =>
                    {
                        if (response.Success)
                        {
                            SetTicketCollection(response.Tickets);
                        }
                        else
                        {
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }
                    }, this);
        }

        private static GetTicketsByApprovalUserResponse GetTicketsByApprovalUser(GetTicketsByApprovalUserRequest request)
        {
            // Falls back to PopulateNullResponse when the call yields null or a different response
            // type, so the callback reads Success from that fallback instead of a null.
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketsByApprovalUser(request)) as GetTicketsByApprovalUserResponse) ??
                   ServiceHelper.PopulateNullResponse<GetTicketsByApprovalUserResponse>();
        }

        private void ApproveSelected()
        {
            // Returns early on a null or empty selection, so no request without ids is sent.
            if (SelectedTickets == null || !SelectedTickets.Any())
                return;

            // All selected ids go in one request; on success the list reloads, which also empties
            // the selection.
            AsyncWorker.Execute(
                        () => SaveTicketApprovalByTicketHeadId(
                                  new SaveTicketApprovalByTicketHeadIdRequest
                                  {
                                      TicketHeadIds = SelectedTickets.Select(t => t.Id).ToList(),
                                  }),
                       response =>
                       {
                           if (response.Success)
                           {
                               StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SavedSuccessfully), ApplicationStatus.Ready,
                                   System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                               Refresh();
                           }
                           else
                           {
                               StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                                   System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                           }
                       }, this);
        }

        private static SaveTicketApprovalByTicketHeadIdResponse SaveTicketApprovalByTicketHeadId(SaveTicketApprovalByTicketHeadIdRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicketApprovalByTicketHeadId(request)) as SaveTicketApprovalByTicketHeadIdResponse) ??
                   ServiceHelper.PopulateNullResponse<SaveTicketApprovalByTicketHeadIdResponse>();
        }

        /// <summary>
        /// Assigning new instances drops any previous selection; the setters raise their
        /// notifications before any item is added.
        /// </summary>
        private void SetTicketCollection(System.Collections.Generic.List<TicketListInformation> tickets)
        {
            Tickets = new ObservableCollection<TicketExtendedListDataViewModel>();
            SelectedTickets = new ObservableCollection<TicketExtendedListDataViewModel>();

            // Rows are deduplicated by Id, keeping the first row of each group: Ids 7, 7, 9 yield
            // two tickets, 7 and 9, with 7 built from its first row.
            foreach (var orderTicket in tickets.GroupBy(tkt => tkt.Id).Select(t => t.First()))
            {
                BitmapImage ticketImage = ThumbnailImage(orderTicket.TicketNumber);

                this.Tickets.Add(new TicketExtendedListDataViewModel
                {
                    Id = orderTicket.Id,
                    CustomerId = orderTicket.CustomerId,
                    CompanyName = orderTicket.Company,
                    Description1 = "Total : $" + orderTicket.TicketTotal,
                    Date = orderTicket.DateCreated,
                    TicketNumber = orderTicket.TicketNumber,
                    TicketImage = ticketImage,
                    Description2 = orderTicket.Company,
                });
            }

            // Notifies again after filling, for bindings that read the collection only when the
            // property changes.
            NotifyChanged("Tickets");
        }

        /// <summary>
        /// Looks for SD followed by the ticket number and .jpg under the configured thumbnail
        /// folder; ticket 1234 maps to the folder plus \SD1234.jpg. A missing file, or an image
        /// that throws while loading, returns null, leaving TicketImage empty.
        /// </summary>
        private BitmapImage ThumbnailImage(long ticketNumber)
        {
            BitmapImage myImage = null;
            string imagePath = YardOptions.JpeggerThumbnailImagesPath;
            if (!File.Exists(imagePath + @"\SD" + ticketNumber + ".jpg"))
                return null;

            try
            {
                myImage = new BitmapImage(new Uri(imagePath + @"\SD" + ticketNumber + ".jpg"));
            }
            catch (Exception)
            {
                return null;
            }

            return myImage;
        }

        /// <summary>
        /// Reloads the list with the current date range.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            //NOOP
        }

        internal override void ShowAllParent()
        {
            //NOOP
        }
    }
}
