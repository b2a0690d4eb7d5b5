/*
 * Backs a lookup screen for choosing email lists, in single-select mode (add, delete and close
 * actions) or multi-select mode (select all, add, save and cancel actions). The constructors
 * differ only in what they preload: nothing, the lists linked to an entity id, those lists plus
 * the reports for a link type, or a given set of list ids. Each service call goes through a static
 * wrapper and is mostly run through AsyncWorker, whose callbacks rebuild EmailLists while keeping
 * rows that are already in SelectedEmailLists. Changes to SelectedEmailLists drive
 * ReportVisibility. SaveCmd clears IsCancel before closing the view, so a caller can tell a save
 * from other ways of leaving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    /// <summary>
    /// Selected rows are the same EmailListButton instances that sit in EmailLists, so the code
    /// matches rows by Id or by reference to keep the two collections in step.
    /// </summary>
    public class EmailListLookupViewModel : SearchViewModel, IViewModelExtended
    {
        /// <summary>
        /// Every other constructor chains through this one, so the collections, actions and labels
        /// exist before any loading starts.
        /// </summary>
        public EmailListLookupViewModel(bool isMultiSelect = false)
            : base(AutoCompleteType.EmailList, false)
        {
            Initialize(isMultiSelect);
        }

        public EmailListLookupViewModel(Guid id, bool isMultiSelect = false)
            : this(isMultiSelect)
        {
            GetSelectedEmailLists(id);
        }

        /// <summary>
        /// Id must be set before LoadReports, because LoadReports ends in GetAssignedReports, which
        /// reads Id and does nothing while it is Guid.Empty; LoadReports itself calls the service
        /// synchronously on the constructing thread.
        /// </summary>
        public EmailListLookupViewModel(Guid id, EmailListXLinkType type, bool isMultiSelect = false)
            : this(isMultiSelect)
        {
            Id = id;
            LoadReports(type);
            GetSelectedEmailLists(id);
        }

        /// <summary>
        /// An empty list loads nothing, leaving the lookup blank until a search runs; a null list
        /// throws here.
        /// </summary>
        public EmailListLookupViewModel(List<Guid> preselectIds, bool isMultiSelect = false)
            : this(isMultiSelect)
        {
            if (preselectIds.Any())
            {
                LoadEmailListsById(preselectIds);
            }
        }

        public ViewAction DeleteCommand { get; private set; }
        public ViewAction EditCommand { get; private set; }

        ObservableCollection<EmailListButton> _emailLists;

        public ObservableCollection<EmailListButton> EmailLists
        {
            get { return _emailLists; }
            set
            {
                _emailLists = value;
                NotifyChanged("EmailLists");
            }
        }

        public Guid Id { get; set; }

        public bool IsCancel { get; set; }

        /// <summary>
        /// Used as the enable condition of the Delete action in single-select mode.
        /// </summary>
        public bool IsListSelected
        {
            get
            {
                return SelectedEmailList != null;
            }
        }

        /// <summary>
        /// Backing store for ReportItems; it is an auto-property rather than a plain field.
        /// </summary>
        ObservableCollection<ReportButton> _reportButtons { get; set; }

        public ObservableCollection<ReportButton> ReportItems
        {
            get { return _reportButtons; }
            set
            {
                _reportButtons = value;
                NotifyChanged("ReportItems");
            }
        }

        public string ReportSelectionListLabel { get; private set; }

        private Visibility _reportVisibility;
        public Visibility ReportVisibility
        {
            get { return _reportVisibility; }
            set
            {
                _reportVisibility = value;
                NotifyChanged("ReportVisibility");
            }
        }

        private string _searchLabel;
        public string SearchLabel
        {
            get { return _searchLabel; }
            private set
            {
                _searchLabel = value;
                NotifyChanged("SearchLabel");
            }
        }

        public ViewAction SelectCommand { get; private set; }

        private EmailListButton _selectedEmailList;

        /// <summary>
        /// Setting this also re-raises IsListSelected and invalidates all actions, so the Delete
        /// action re-evaluates whether it can run.
        /// </summary>
        public EmailListButton SelectedEmailList
        {
            get { return _selectedEmailList; }
            set
            {
                _selectedEmailList = value;
                NotifyChanged("SelectedEmailList");
                NotifyChanged("IsListSelected");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Initialize subscribes SelectedEmailLists_CollectionChanged to the instance it creates
        /// here, so every add, remove or clear on that instance recalculates ReportVisibility.
        /// </summary>
        ObservableCollection<EmailListButton> _selectedEmailLists;
        public ObservableCollection<EmailListButton> SelectedEmailLists
        {
            get { return _selectedEmailLists; }
            set
            {
                _selectedEmailLists = value;
                NotifyChanged("SelectedEmailLists");
            }
        }

        ObservableCollection<ReportQuickInformation> _selectedReportItemsList;

        public ObservableCollection<ReportQuickInformation> SelectedReportItemsList
        {
            get
            {
                return _selectedReportItemsList;
            }
            set
            {
                _selectedReportItemsList = value;
                NotifyChanged("SelectedReportItemsList");
            }
        }

        private SelectionMode _selectionMode;
        public SelectionMode SelectionMode
        {
            get { return _selectionMode; }
            private set
            {
                _selectionMode = value;
                NotifyChanged("SelectionMode");
            }
        }

        /// <summary>
        /// Passes getAll so the request sends an empty search string instead of SearchString.
        /// </summary>
        internal override void ShowAll()
        {
            GetEmailLists(true);
        }

        /// <summary>
        /// Left empty; this lookup has no parent level to show.
        /// </summary>
        internal override void ShowAllParent()
        {
        }

        internal override void TriggerSearch()
        {
            GetEmailLists();
        }

        /// <summary>
        /// Like the other static wrappers, casts the ServiceHelper.Call result with "as" and
        /// substitutes ServiceHelper.PopulateNullResponse when the result is null or of another
        /// type, so callers read Success without a null check.
        /// </summary>
        static DeleteEmailListInformationResponse DeleteEmailListInformation(DeleteEmailListInformationRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call(service => service.DeleteEmailListInformation(request)) as DeleteEmailListInformationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<DeleteEmailListInformationResponse>();
        }

        static GetEmailListsXLinkResponse GetEmailListsXLink(GetEmailListsXLinkRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call(service => service.GetEmailListsXLink(request)) as GetEmailListsXLinkResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetEmailListsXLinkResponse>();
        }

        static GetReportToEntityXLinkResponse GetReportToEntityXLink(GetReportToEntityXLinkRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call(service => service.GetReportToEntityXLink(request)) as GetReportToEntityXLinkResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetReportToEntityXLinkResponse>();
        }

        static GetReportByCategoryResponse LoadAllReports(GetReportByCategoryRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call(service => service.LoadAllReports(request)) as GetReportByCategoryResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetReportByCategoryResponse>();
        }

        /// <summary>
        /// Opens the Email/EditEmailList view with no id; when it closes, the list is refreshed
        /// with the current SearchString while selected rows are kept.
        /// </summary>
        private void AddEmailList()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += AddEmailListClosed;
            Controller.Action("Email", "EditEmailList", null, sinks);
        }

        private void AddEmailListClosed(object sender, ViewResultEventArgs args)
        {
            GetEmailLists();
        }

        /// <summary>
        /// Report lookups use FirstOrDefault, so a report id that the service did not return
        /// arrives as null and is skipped here.
        /// </summary>
        void AddReportToList(ReportQuickInformation info, List<ReportQuickInformation> list)
        {
            if (info != null)
            {
                list.Add(info);
            }
        }

        /// <summary>
        /// The one button instance goes into both collections, and the handler is attached so edits
        /// made through it can trigger a reload; adding to SelectedEmailLists also raises the
        /// visibility handler.
        /// </summary>
        private void AddSelectedItem(EmailListInformation list)
        {
            var listButton = new EmailListButton();
            Mapper.Map(list, listButton);
            EmailLists.Add(listButton);
            listButton.EditEmailListClosed += btn_EditEmailListClosed;
            SelectedEmailLists.Add(listButton);
        }

        /// <summary>
        /// Only multi-select mode reloads, and it reloads the lists linked to Id, not the search
        /// results.
        /// </summary>
        void btn_EditEmailListClosed(object sender, EmailListButtonEventArgs e)
        {
            if (SelectionMode == SelectionMode.Multiple)
            {
                GetSelectedEmailLists(Id);
            }
        }

        /// <summary>
        /// Hands the selected button to DeleteHelperViewModel with DeleteEmailResult as the
        /// callback that performs the delete.
        /// </summary>
        private void DeleteEmailRequest()
        {
            DeleteHelperViewModel.DeleteRequest(DeleteEmailResult, SelectedEmailList, "");
        }

        /// <summary>
        /// On success the reload passes keepSelected false, so every current row is removed before
        /// the search results are added again; failures show the service's FailureInformation.
        /// </summary>
        private void DeleteEmailResult(EmailListButton emailListButton)
        {
            AsyncWorker.Execute(() => DeleteEmailListInformation(new DeleteEmailListInformationRequest
            {
                Id = emailListButton.Id
            }), response =>
            {
                if (response.Success)
                {
                    GetEmailLists(false, false);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            });
        }

        /// <summary>
        /// Does nothing when no row is selected; closing the editor refreshes the list the same way
        /// adding does.
        /// </summary>
        private void EditEmailList()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += AddEmailListClosed;
            if (SelectedEmailList != null)
            {
                Controller.Action("Email", "EditEmailList", new { id = SelectedEmailList.Id }, sinks);
            }
        }

        /// <summary>
        /// Clearing or creating SelectedReportItemsList first keeps repeated calls from piling up
        /// entries. In the callback each linked ReportId is matched against ReportItems, so links
        /// to reports not in ReportItems are dropped; with no matches the collection stays empty.
        /// </summary>
        private void GetAssignedReports()
        {
            if (Id != Guid.Empty)
            {
                if (SelectedReportItemsList != null)
                {
                    SelectedReportItemsList.Clear();
                }
                else
                {
                    SelectedReportItemsList = new ObservableCollection<ReportQuickInformation>();
                }
                AsyncWorker.Execute(() => GetReportToEntityXLink(new GetReportToEntityXLinkRequest()
                {
                    RefId = Id
                }), response =>
                {
                    if (response.Success)
                    {
                        foreach (var item in response.ReportToEntityXLinkInformationList)
                        {
                            var b = ReportItems.FirstOrDefault(r => r.ReportId == item.ReportId);
                            if (b != null)
                                SelectedReportItemsList.Add(b);

                            NotifyChanged("SelectedReportItemsList");
                        }
                    }
                });
            }
        }

        static GetEmailListInformationListResponse GetEmailListInformationList(GetEmailListInformationListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call(service => service.GetEmailListInformationList(request)) as GetEmailListInformationListResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetEmailListInformationListResponse>();
        }

        /// <summary>
        /// Trims rows, then refetches. Example: EmailLists holds A, B, C and SelectedEmailLists
        /// holds B; with keepSelected true, A and C are removed and B stays; a response of D, A, B
        /// is sorted by name to A, B, D, and B is skipped as selected, leaving B, A, D.
        /// </summary>
        private void GetEmailLists(bool getAll = false, bool keepSelected = true)
        {
            if (EmailLists == null)
            {
                EmailLists = new ObservableCollection<EmailListButton>();
            }
            else
            {
                // Rows are copied to an array first because removing items while enumerating the
                // ObservableCollection itself would throw.
                var temp = new EmailListButton[EmailLists.Count()];
                EmailLists.CopyTo(temp, 0);
                foreach (var item in temp)
                {
                    if (SelectedEmailLists.All(s => s.Id != item.Id)
                        || !keepSelected)
                    {
                        EmailLists.Remove(item);
                    }
                }
            }
            AsyncWorker.Execute(() => GetEmailListInformationList(new GetEmailListInformationListRequest
            {
                SearchString = getAll ? "" : SearchString
            }), response =>
            {
                if (response.Success)
                {
                    // Results are sorted by Name, but they are appended after any kept rows, so
                    // the whole list is not in name order.
                    foreach (var list in response.EmailListInformationList.OrderBy(e => e.Name))
                    {
                        if (SelectedEmailLists.All(s => s.Id != list.Id))
                        {
                            var listButton = new EmailListButton();
                            Mapper.Map(list, listButton);
                            listButton.EditEmailListClosed += btn_EditEmailListClosed;
                            EmailLists.Add(listButton);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            }, this);
        }

        /// <summary>
        /// Same trimming as GetEmailLists with keepSelected always true, but the refetch returns
        /// the lists linked to id. New lists are added as selected; a list already selected has its
        /// old button removed from both collections and a fresh button built from the returned
        /// data, so selected rows show current server values. Selected entries the service does not
        /// return stay as they are.
        /// </summary>
        private void GetSelectedEmailLists(Guid id)
        {
            if (EmailLists == null)
            {
                EmailLists = new ObservableCollection<EmailListButton>();
            }
            else
            {
                var temp = new EmailListButton[EmailLists.Count()];
                EmailLists.CopyTo(temp, 0);
                foreach (var item in temp)
                {
                    if (SelectedEmailLists.All(s => s.Id != item.Id))
                    {
                        EmailLists.Remove(item);
                    }
                }
            }
            AsyncWorker.Execute(() => GetEmailListsXLink(new GetEmailListsXLinkRequest()
            {
                RefId = id
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var list in response.EmailListInformationList.OrderBy(e => e.Name))
                    {
                        if (SelectedEmailLists.All(e => e.Id != list.Id))
                        {
                            AddSelectedItem(list);
                        }
                        else
                        {
                            var selectedList = SelectedEmailLists.FirstOrDefault(e => e.Id == list.Id);
                            if (selectedList != null)
                            {
                                if (EmailLists.Contains(selectedList))
                                {
                                    EmailLists.Remove(selectedList);
                                }
                                SelectedEmailLists.Remove(selectedList);
                                AddSelectedItem(list);
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            });
        }

        /// <summary>
        /// ReportItems is created before the CollectionChanged subscription because the handler
        /// calls ReportItems.Any(). The report panel starts hidden and is only shown by that
        /// handler.
        /// </summary>
        private void Initialize(bool isMultiSelect)
        {
            ShouldHideMultiYard = true;
            EmailLists = new ObservableCollection<EmailListButton>();

            ReportItems = new ObservableCollection<ReportButton>();
            SelectedEmailLists = new ObservableCollection<EmailListButton>();
            SelectedEmailLists.CollectionChanged += SelectedEmailLists_CollectionChanged;

            if (!isMultiSelect)
            {
                SelectionMode = SelectionMode.Single;
                LoadActions();
            }
            else
            {
                SelectionMode = SelectionMode.Multiple;
                LoadMultiSelectActions();
            }

            ReportVisibility = Visibility.Hidden;
            LoadLabels();
        }

        /// <summary>
        /// Single-select actions: Add, Delete (enabled only while IsListSelected is true) and
        /// Close.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) => AddEmailList(),
                    iconName: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Delete), false, (a, o) => DeleteEmailRequest(), (a, o) => IsListSelected,
                            iconName: "CODE.Framework-Icon-Remove"));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }
        static GetEmailListInformationListByIdsResponse GetEmailListInformationListByIds(GetEmailListInformationListByIdsRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call(service => service.GetEmailListInformationListByIds(request)) as GetEmailListInformationListByIdsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetEmailListInformationListByIdsResponse>();
        }

        /// <summary>
        /// On success EmailLists is replaced by the returned lists in name order, and only then are
        /// they selected, since SetSelectedEmailLists looks rows up in EmailLists; a failed
        /// response changes nothing.
        /// </summary>
        private void LoadEmailListsById(List<Guid> emailListIds)
        {
            AsyncWorker.Execute(() => GetEmailListInformationListByIds(new GetEmailListInformationListByIdsRequest
            {
                EmailListIds = emailListIds
            }), response =>
            {
                if (response.Success)
                {
                    SetEmailLists(response.EmailListInformationList.OrderBy(e => e.Name));
                    SetSelectedEmailLists(response.EmailListInformationList);
                }
            });
        }

        /// <summary>
        /// First throws InvalidOperationException if TextOptions has no entry for the Search or
        /// ReportSelectionList binding code.
        /// </summary>
        private void LoadLabels()
        {
            SearchLabel = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text;
            ReportSelectionListLabel = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ReportSelectionList).Text;
        }

        /// <summary>
        /// Multi-select actions: Select All, Add, Save and Cancel; no Delete action is added in
        /// this mode.
        /// </summary>
        private void LoadMultiSelectActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll), false, (a, o) => SelectAllEmailLists(),
                    iconName: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) => AddEmailList(),
                    iconName: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => SaveCmd(),
                    iconName: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(),
                 iconName: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// Runs its service call synchronously. Only SalesOrder collects reports, in this order:
        /// packing list, delivery ticket, sales invoice, sales order, then each bill of lading
        /// print report; ids missing from the response are skipped. Any other type yields an empty
        /// ReportItems, so the report panel stays hidden. If the response fails, ReportItems and
        /// the assigned reports are left untouched.
        /// </summary>
        private void LoadReports(EmailListXLinkType type)
        {
            var reportResponse = LoadAllReports(new GetReportByCategoryRequest { SelectAll = true });
            if (reportResponse.Success)
            {
                var reportItems = new List<ReportQuickInformation>();
                if (type == EmailListXLinkType.SalesOrder)
                {
                    AddReportToList(reportResponse.ReportItems.FirstOrDefault(r => r.ReportId == ComputerSettings.PackingListReportId), reportItems);
                    AddReportToList(reportResponse.ReportItems.FirstOrDefault(r => r.ReportId == ComputerSettings.DeliveryTicketReportId), reportItems);
                    AddReportToList(reportResponse.ReportItems.FirstOrDefault(r => r.ReportId == ComputerSettings.SalesInvoiceReportId), reportItems);
                    AddReportToList(reportResponse.ReportItems.FirstOrDefault(r => r.ReportId == ComputerSettings.SalesOrderReportId), reportItems);
                    foreach (var item in ComputerSettings.BillOfLadingList)
                    {
                        AddReportToList(reportResponse.ReportItems.FirstOrDefault(r => r.ReportId == item.PrintReportId), reportItems);
                    }

                    NotifyChanged("ReportItems");
                }
                // Replacing ReportItems means GetAssignedReports, called next, matches links
                // against this new set of buttons.
                ReportItems = reportItems.ConvertToObservableType<ReportQuickInformation, ReportButton>();
                GetAssignedReports();
            }
        }

        /// <summary>
        /// IsCancel is set before closing so it already holds false when the view closes.
        /// </summary>
        private void SaveCmd()
        {
            IsCancel = false;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Works only in multi-select mode; it selects every row currently in EmailLists, so after
        /// a search only the shown rows are selected. Each Add raises the visibility handler.
        /// </summary>
        private void SelectAllEmailLists()
        {
            if (SelectionMode == SelectionMode.Multiple)
            {
                if (SelectedEmailLists != null)
                {
                    SelectedEmailLists.Clear();
                }
                else
                {
                    SelectedEmailLists = new ObservableCollection<EmailListButton>();
                }
                foreach (var list in EmailLists)
                {
                    SelectedEmailLists.Add(list);
                }
                NotifyChanged("SelectedEmailLists");
            }
        }

        /// <summary>
        /// Shows the report panel only in multi-select mode with at least one selected list and at
        /// least one report; for example, a non-SalesOrder lookup has no reports, so the panel
        /// stays hidden whatever is selected.
        /// </summary>
        void SelectedEmailLists_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (SelectedEmailLists != null
                && SelectedEmailLists.Any()
                && ReportItems.Any()
                && SelectionMode == SelectionMode.Multiple)
            {
                ReportVisibility = Visibility.Visible;
            }
            else
            {
                ReportVisibility = Visibility.Hidden;
            }

            NotifyChanged("ReportVisibility");
        }

        /// <summary>
        /// Clears first, so the result holds only the given lists, each with the edit-closed
        /// handler attached.
        /// </summary>
        private void SetEmailLists(IEnumerable<EmailListInformation> emailLists)
        {
            EmailLists.Clear();
            foreach (var item in emailLists)
            {
                var listButton = item.ConvertToType<EmailListInformation, EmailListButton>();
                listButton.EditEmailListClosed += btn_EditEmailListClosed;
                EmailLists.Add(listButton);
            }
        }

        /// <summary>
        /// Selects the button instances already in EmailLists by Id, so it must run after
        /// SetEmailLists; ids without a row are skipped, and single-select mode leaves the
        /// selection unchanged.
        /// </summary>
        private void SetSelectedEmailLists(IEnumerable<EmailListInformation> emailLists)
        {
            if (SelectionMode == SelectionMode.Multiple)
            {
                SelectedEmailLists.Clear();
                foreach (var emailListInformation in emailLists)
                {
                    var button = EmailLists.FirstOrDefault(e => e.Id == emailListInformation.Id);
                    if (button != null)
                    {
                        SelectedEmailLists.Add(button);
                    }
                }
            }
        }
    }
}
