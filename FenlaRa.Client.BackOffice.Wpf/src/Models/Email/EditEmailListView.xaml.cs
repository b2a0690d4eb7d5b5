/*
 * Backs a screen that edits an email list: the list's name, description and active flag, plus
 * which addresses receive it as To, CC, BCC or Reply-To. EmailInformationList is the master list
 * sent to the service on save. The To, CC, BCC, Reply-To and search-result collections hold
 * EmailButton items that the view moves between groups. Each collection's CollectionChanged
 * handler reacts to added items by recording the send type in the master list and taking the item
 * out of the other groups. Both constructors run Initialize first so the collections and handlers
 * exist before loading. Save then picks the add or update service call from IsNewList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using String = System.String;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EditEmailListViewModel : ViewModel
    {
        /// <summary>
        /// Master list of addresses with their send types; it is the only collection whose contents
        /// are sent to the service when the list is added or updated.
        /// </summary>
        private ObservableCollection<EmailInformation> _emailInformationList;
        /// <summary>
        /// The To, CC, BCC and Reply-To collections hold view items; they change the master list
        /// only through their CollectionChanged handlers.
        /// </summary>
        private ObservableCollection<EmailButton> _emailInformationListBcc;
        private ObservableCollection<EmailButton> _emailInformationListCc;
        private ObservableCollection<EmailButton> _emailInformationListReplyTo;
        private ObservableCollection<EmailButton> _emailInformationListTo;

        private string _emailListDescriptionLabel;

        private EmailListInformation _emailListInformation;

        private string _emailListIsActiveLabel;

        private string _emailListName;
        private string _emailListNameLabel;

        private string _emailListReplyToLabel;

        /// <summary>
        /// Combo box items built from the EmailSendType enum in Initialize.
        /// </summary>
        private List<EnumComboBoxBinding> _emailSendTypes;

        private string _emailTypeLabel;

        private List<EnumComboBoxBinding> _emailTypes;

        /// <summary>
        /// The Reply-To address most recently added to the Reply-To collection, or null after a
        /// Remove or Reset there; RemoveOldReplyTo reads it to rebuild that group and the master
        /// list's Reply-To entry.
        /// </summary>
        private EmailButton _replyTo;

        private string _searchLabel;

        /// <summary>
        /// Addresses returned by Search that are not already in To, CC or BCC; adding an item here
        /// takes it off the list.
        /// </summary>
        private ObservableCollection<EmailButton> _searchResults;

        private string _searchString;
        private EmailInformation _selectedEmail;
        /// <summary>
        /// Value of the email type filter passed to Search; -1 is the "All" entry added by
        /// AddEmailTypes.
        /// </summary>
        private int _selectedEmailType;

        /// <summary>
        /// A new list: IsNewList set to true makes Save call AddNewList.
        /// </summary>
        public EditEmailListViewModel()
        {
            Initialize();
            IsNewList = true;
        }

        /// <summary>
        /// An existing list: the load is asynchronous, so the collections stay empty until the
        /// service responds, and IsNewList set to false makes Save call UpdateList.
        /// </summary>
        public EditEmailListViewModel(Guid id)
        {
            Initialize();
            Id = id;
            LoadEmailListInformation();
            IsNewList = false;
        }

        public ViewAction EditEmailCommand { get; set; }

        public ObservableCollection<EmailInformation> EmailInformationList
        {
            get { return _emailInformationList; }
            // Besides storing the collection, raises change notifications for all five collection
            // properties through RefreshEmailLists.
            set
            {
                _emailInformationList = value;
                RefreshEmailLists();
                NotifyChanged("EmailInformationList");
            }
        }

        public ObservableCollection<EmailButton> EmailInformationListBCC
        {
            get { return _emailInformationListBcc; }
            set
            {
                _emailInformationListBcc = value;
                NotifyChanged("EmailInformationListBCC");
            }
        }

        public ObservableCollection<EmailButton> EmailInformationListCC
        {
            get { return _emailInformationListCc; }
            set
            {
                _emailInformationListCc = value;
                NotifyChanged("EmailInformationListCC");
            }
        }

        public ObservableCollection<EmailButton> EmailInformationListReplyTo
        {
            get { return _emailInformationListReplyTo; }
            set
            {
                _emailInformationListReplyTo = value;
                NotifyChanged("EmailInformationListReplyTo");
            }
        }

        public ObservableCollection<EmailButton> EmailInformationListTo
        {
            get { return _emailInformationListTo; }
            set
            {
                _emailInformationListTo = value;
                NotifyChanged("EmailInformationListTo");
            }
        }

        public string EmailListDescriptionLabel
        {
            get { return _emailListDescriptionLabel; }
            set
            {
                _emailListDescriptionLabel = value;
                NotifyChanged("EmailListDescriptionLabel");
            }
        }

        public EmailListInformation EmailListInformation
        {
            get { return _emailListInformation; }
            set
            {
                _emailListInformation = value;
                NotifyChanged("EmailListInformation");
            }
        }

        public string EmailListIsActiveLabel
        {
            get { return _emailListIsActiveLabel; }
            set
            {
                _emailListIsActiveLabel = value;
                NotifyChanged("EmailListIsActiveLabel");
            }
        }

        public string EmailListName
        {
            get { return _emailListName; }
            set
            {
                _emailListName = value;
                NotifyChanged("EmailListName");
            }
        }

        public string EmailListNameLabel
        {
            get { return _emailListNameLabel; }
            set
            {
                _emailListNameLabel = value;
                NotifyChanged("EmailListNameLabel");
            }
        }

        public string EmailListReplyToLabel
        {
            get { return _emailListReplyToLabel; }
            set
            {
                _emailListReplyToLabel = value;
                NotifyChanged("EmailListReplyToLabel");
            }
        }

        public List<EnumComboBoxBinding> EmailSendTypes
        {
            get { return _emailSendTypes; }
            set
            {
                _emailSendTypes = value;
                NotifyChanged("EmailSendTypes");
            }
        }

        public string EmailTypeLabel
        {
            get { return _emailTypeLabel; }
            set
            {
                _emailTypeLabel = value;
                NotifyChanged("EmailTypeLabel");
            }
        }

        public List<EnumComboBoxBinding> EmailTypes
        {
            get { return _emailTypes; }
            set
            {
                _emailTypes = value;
                NotifyChanged("EmailTypes");
            }
        }

        public Guid Id { get; set; }

        public bool IsNewList { get; set; }

        public ViewAction SearchCommand { get; set; }

        public string SearchLabel
        {
            get { return _searchLabel; }
            set
            {
                _searchLabel = value;
                NotifyChanged("SearchLabel");
            }
        }

        public ObservableCollection<EmailButton> SearchResults
        {
            get { return _searchResults; }
            set
            {
                _searchResults = value;
                NotifyChanged("SearchResults");
            }
        }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                _searchString = value;
                NotifyChanged("SearchString");
            }
        }

        public EmailInformation SelectedEmail
        {
            get { return _selectedEmail; }
            // Assigning null and notifying before assigning the real value sends listeners two
            // notifications, the first with null, even when the same object is assigned again.
            set
            {
                //Clear then refresh the lists
                _selectedEmail = null;
                NotifyChanged("SelectedEmail");
                RefreshEmailLists();

                //Set the value and refresh the lists again
                _selectedEmail = value;
                NotifyChanged("SelectedEmail");
                RefreshEmailLists();
            }
        }

        public int SelectedEmailType
        {
            get { return _selectedEmailType; }
            set
            {
                _selectedEmailType = value;
                NotifyChanged("SelectedEmailType");
            }
        }

        public ViewAction ShowAllCommand { get; set; }

        /// <summary>
        /// Each service wrapper makes a new ServiceHelper, calls one IBackOfficeService method and
        /// casts the result with "as"; a null result, or one of another type, is replaced by
        /// ServiceHelper.PopulateNullResponse, so callers get that object instead of null.
        /// </summary>
        private static AddEmailListInformationResponse AddEmailListInformation(AddEmailListInformationRequest request)
        {
            var client = new ServiceHelper();

            var response =
                client.Call<IBackOfficeService>(
                    service => service.AddEmailListInformation(request)) as AddEmailListInformationResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<AddEmailListInformationResponse>();

            return response;
        }

        private static GetEmailInformationListResponse GetEmailInformationList(GetEmailInformationListRequest request)
        {
            var client = new ServiceHelper();

            var response =
                client.Call<IBackOfficeService>(
                    service => service.GetEmailInformationList(request)) as GetEmailInformationListResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetEmailInformationListResponse>();

            return response;
        }

        private static GetEmailListInformationResponse GetEmailListInformation(GetEmailListInformationRequest request)
        {
            var client = new ServiceHelper();

            var response =
                client.Call<IBackOfficeService>(
                    service => service.GetEmailListInformation(request)) as GetEmailListInformationResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetEmailListInformationResponse>();

            return response;
        }

        private static UpdateEmailListInformationResponse UpdateEmailListInformation(
            UpdateEmailListInformationRequest request)
        {
            var client = new ServiceHelper();

            var response =
                client.Call<IBackOfficeService>(
                    service => service.UpdateEmailListInformation(request)) as UpdateEmailListInformationResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<UpdateEmailListInformationResponse>();

            return response;
        }

        /// <summary>
        /// Builds the email type filter with an "All" entry of value -1 ahead of the EmailType enum
        /// values, then selects -1 so the first search is unfiltered.
        /// </summary>
        private void AddEmailTypes()
        {
            EmailTypes = new List<EnumComboBoxBinding>();
            EmailTypes.Add(new EnumComboBoxBinding {Display = "All", Value = -1});
            EmailTypes.AddRange(
                EnumSupport.GetEnumForBinding<EmailType>().Select(item => new EnumComboBoxBinding
                {
                    Display = item.Display,
                    Value = item.Value
                }).ToList());

            SelectedEmailType = -1;
        }

        /// <summary>
        /// Sends a fresh record with a new Guid and the current time as DateCreated. Active flag,
        /// name and description come from the bound EmailListInformation, and the addresses from a
        /// ToList snapshot of the master list. On success the view closes; otherwise the failure
        /// information is shown.
        /// </summary>
        private void AddNewList()
        {
            AsyncWorker.Execute(() => AddEmailListInformation(new AddEmailListInformationRequest
            {
                EmailListInformation = new EmailListInformation
                {
                    Id = Guid.NewGuid(),
                    DateCreated = DateTime.Now,
                    IsActive = EmailListInformation.IsActive,
                    Name = EmailListInformation.Name,
                    Description = EmailListInformation.Description,
                    YardId = YardOptions.YardId,
                    EmailInformationList = EmailInformationList.ToList()
                }
            }), response =>
            {
                if (response.Success)
                {
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Looks up the master list by Id. An existing entry only has its SendType changed, so
        /// moving an address from To to CC turns its one entry into CC rather than adding a second;
        /// an unknown address is mapped into a new EmailInformation and added.
        /// </summary>
        private void AddToMainList(EmailButton item, EmailSendType emailSendType)
        {
            var emailInformation = EmailInformationList.FirstOrDefault(e => e.Id == item.Id);

            if (emailInformation != null)
            {
                emailInformation.SendType = emailSendType;
            }
            else
            {
                var info = new EmailInformation();
                Mapper.Map(item, info);
                info.SendType = emailSendType;

                EmailInformationList.Add(info);
            }
        }

        /// <summary>
        /// Opens the EditEmail view for the selected address; nothing happens when no address is
        /// selected.
        /// </summary>
        private void EditEmail()
        {
            if (SelectedEmail != null)
            {
                var sink = new ViewResultEventSinks();

                sink.ViewClosed += EditEmailClosed;

                Controller.Action("Email", "EditEmail",
                    new {id = SelectedEmail.Id}, sink);
            }
        }

        /// <summary>
        /// Reloads the whole list from the service after the edit view closes, which clears and
        /// rebuilds every collection here and replaces any unsaved group changes.
        /// </summary>
        private void EditEmailClosed(object sender, ViewResultEventArgs e)
        {
            LoadEmailListInformation();
        }

        /// <summary>
        /// For each added item, records it as BCC in the master list and removes it from search
        /// results, CC and To. Those removals raise the other handlers with no new items, so they
        /// only refresh and do not move anything further. Removals from this collection leave the
        /// master list unchanged.
        /// </summary>
        private void EmailInformationListBCC_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailButton kvp in e.NewItems)
                {
                    AddToMainList(kvp, EmailSendType.BCC);
                    SearchResults.Remove(kvp);
                    EmailInformationListCC.Remove(kvp);
                    EmailInformationListTo.Remove(kvp);
                }
            }

            RefreshEmailLists();
        }

        /// <summary>
        /// Same pattern as the BCC handler: added items become CC in the master list and leave To,
        /// search results and BCC.
        /// </summary>
        private void EmailInformationListCC_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailButton kvp in e.NewItems)
                {
                    AddToMainList(kvp, EmailSendType.CC);
                    EmailInformationListTo.Remove(kvp);
                    SearchResults.Remove(kvp);
                    EmailInformationListBCC.Remove(kvp);
                }
            }

            RefreshEmailLists();
        }

        /// <summary>
        /// A Remove or Reset clears the remembered Reply-To address. Any added item becomes the
        /// remembered address with SendType set to ReplyTo; if several arrive at once, the last one
        /// wins.
        /// </summary>
        private void EmailInformationListReplyTo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
            {
                _replyTo = null;
            }

            if (e.NewItems != null)
            {
                foreach (EmailButton kvp in e.NewItems)
                {
                    _replyTo = kvp;
                    _replyTo.SendType = EmailSendType.ReplyTo;
                }
            }

            // The delegate is invoked directly on this thread; RemoveOldReplyTo itself queues the
            // real work on the dispatcher, so the Reply-To collection is not changed while its own
            // CollectionChanged event is still being raised.
            ThreadStart start = RemoveOldReplyTo;
            start.Invoke();
        }

        /// <summary>
        /// Same pattern as the BCC handler: added items become TO in the master list and leave
        /// search results, CC and BCC.
        /// </summary>
        private void EmailInformationListTo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailButton kvp in e.NewItems)
                {
                    AddToMainList(kvp, EmailSendType.TO);
                    SearchResults.Remove(kvp);
                    EmailInformationListCC.Remove(kvp);
                    EmailInformationListBCC.Remove(kvp);
                }
            }

            RefreshEmailLists();
        }

        /// <summary>
        /// The collections are assigned before their handlers are attached, so creating them does
        /// not run the move logic; labels and actions are loaded after, from TextOptions.
        /// </summary>
        private void Initialize()
        {
            EmailSendTypes = EnumSupport.GetEnumForBinding<EmailSendType>().Select(item => new EnumComboBoxBinding
            {
                Display = item.Display,
                Value = item.Value
            }).ToList();

            SearchResults = new ObservableCollection<EmailButton>();
            EmailListInformation = new EmailListInformation();
            EmailInformationList = new ObservableCollection<EmailInformation>();
            EmailInformationListTo = new ObservableCollection<EmailButton>();
            EmailInformationListCC = new ObservableCollection<EmailButton>();
            EmailInformationListBCC = new ObservableCollection<EmailButton>();
            EmailInformationListReplyTo = new ObservableCollection<EmailButton>();
            SearchResults.CollectionChanged += SearchResults_CollectionChanged;
            EmailInformationListTo.CollectionChanged += EmailInformationListTo_CollectionChanged;
            EmailInformationListCC.CollectionChanged += EmailInformationListCC_CollectionChanged;
            EmailInformationListBCC.CollectionChanged += EmailInformationListBCC_CollectionChanged;
            EmailInformationListReplyTo.CollectionChanged += EmailInformationListReplyTo_CollectionChanged;

            AddEmailTypes();
            LoadLabels();
            LoadActions();
        }

        /// <summary>
        /// Save and Close go into the view's Actions, while Search and Edit are exposed as separate
        /// command properties. Their captions come from TextOptions.TextList.First, which throws if
        /// no entry has the requested binding code.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction("Save", false, (a, o) => SaveEmailList()));

            Actions.Add(new CloseCurrentViewAction(this, "Close"));

            SearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text,
                false,
                (a, o) => Search());

            EditEmailCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
                false,
                (a, o) => EditEmail());
        }

        /// <summary>
        /// Clearing raises Reset on each collection. The To, CC and BCC handlers see no new items
        /// and only refresh, while the Reply-To handler forgets its remembered address. The master
        /// list is cleared too, so it is rebuilt from the response as each loaded item is added to
        /// its group.
        /// </summary>
        private void LoadEmailListInformation()
        {
            EmailInformationList.Clear();
            EmailInformationListTo.Clear();
            EmailInformationListCC.Clear();
            EmailInformationListBCC.Clear();
            EmailInformationListReplyTo.Clear();

            AsyncWorker.Execute(() => GetEmailListInformation(new GetEmailListInformationRequest
            {
                Id = Id
            }), response =>
            {
                if (response.Success)
                {
                    // The bound name, description and active fields now edit this loaded object,
                    // and UpdateList copies them from it on save.
                    EmailListInformation = response.EmailListInformation;

                    foreach (var email in response.EmailListInformation.EmailInformationList)
                    {
                        var info = new EmailButton();
                        Mapper.Map(email, info);


                        // Each Add below fires that group's handler, which calls AddToMainList and
                        // so refills the master list. An entry with a SendType outside these four
                        // cases is neither shown nor re-added to the master list.
                        switch (email.SendType)
                        {
                            case EmailSendType.TO:
                                EmailInformationListTo.Add(info);
                                break;

                            case EmailSendType.CC:
                                EmailInformationListCC.Add(info);
                                break;
                            case EmailSendType.BCC:
                                EmailInformationListBCC.Add(info);
                                break;
                            case EmailSendType.ReplyTo:
                                EmailInformationListReplyTo.Add(info);
                                break;
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        /// Each label text comes from TextOptions.TextList.First, which throws if the text list has
        /// no entry for that binding code.
        /// </summary>
        private void LoadLabels()
        {
            EmailTypeLabel =
                TextOptions.TextList.First(
                    t => t.BindingCodeEnum == TextBindingName.EmailType).Text;

            SearchLabel =
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text;

            EmailListNameLabel =
                TextOptions.TextList.First(
                    t => t.BindingCodeEnum == TextBindingName.EmailListName).Text;

            EmailListDescriptionLabel =
                TextOptions.TextList.First(
                    t => t.BindingCodeEnum == TextBindingName.EmailListDescription)
                    .Text;

            EmailListIsActiveLabel =
                TextOptions.TextList.First(
                    t => t.BindingCodeEnum == TextBindingName.EmailListIsActive).Text;

            EmailListReplyToLabel =
                TextOptions.TextList.First(
                    t => t.BindingCodeEnum == TextBindingName.EmailListReplyTo).Text;
        }

        /// <summary>
        /// Raises property-changed for the five collection properties without replacing them, so
        /// bindings read them again.
        /// </summary>
        private void RefreshEmailLists()
        {
            //Refresh the collection items
            NotifyChanged("EmailInformationList");
            NotifyChanged("EmailInformationListTo");
            NotifyChanged("EmailInformationListCC");
            NotifyChanged("EmailInformationListBCC");
            NotifyChanged("EmailInformationListReplyTo");
        }

        /// <summary>
        /// Entries with SendType ReplyTo are skipped, so an address that is also the Reply-To keeps
        /// that entry. When nothing matches, Remove receives null and finds nothing to remove.
        /// </summary>
        private void RemoveFromMainList(EmailButton item)
        {
            var emailInformation = EmailInformationList.FirstOrDefault(e => e.Id == item.Id && e.SendType != EmailSendType.ReplyTo);

            EmailInformationList.Remove(emailInformation);
        }

        private void RemoveOldReplyTo()
        {
            // Runs later on the UI dispatcher. The handler is detached first so the edits below to
            // the Reply-To collection do not start this process again, and it is reattached at the
            // end.
            Application.Current.Dispatcher.BeginInvoke((ThreadStart) delegate
            {
                EmailInformationListReplyTo.CollectionChanged -= EmailInformationListReplyTo_CollectionChanged;

                if (_replyTo != null)
                {
                    // The copy for the master list is mapped before the Reply-To collection is
                    // rebuilt.
                    var emailInformation = new EmailInformation();
                    Mapper.Map(_replyTo, emailInformation);

                    // Removes every Reply-To item, the new one included since the handler set its
                    // SendType to ReplyTo, then adds the new one back so exactly one remains. For
                    // example, with A shown and B dropped in, A and B are removed and B is
                    // re-added.
                    var replyTo = EmailInformationListReplyTo.Where(e => e.SendType == EmailSendType.ReplyTo).ToList();

                    for (var i = 0; i < replyTo.Count(); i++)
                    {
                        EmailInformationListReplyTo.Remove(replyTo[i]);
                    }

                    EmailInformationListReplyTo.Add(_replyTo);

                    // The master list's Reply-To entries are replaced by the single new copy.
                    // ToList takes a snapshot so removing items does not disturb the enumeration.
                    var info = EmailInformationList.Where(e => e.SendType == EmailSendType.ReplyTo).ToList();

                    for (var i = 0; i < info.Count(); i++)
                    {
                        EmailInformationList.Remove(info[i]);
                    }

                    EmailInformationList.Add(emailInformation);
                }
                else
                {
                    // With no remembered Reply-To address, every Reply-To entry is dropped from
                    // the master list.
                    var info = EmailInformationList.Where(e => e.SendType == EmailSendType.ReplyTo).ToList();

                    for (var i = 0; i < info.Count(); i++)
                    {
                        EmailInformationList.Remove(info[i]);
                    }
                }

                NotifyChanged("EmailInformationListReplyTo");
                EmailInformationListReplyTo.CollectionChanged += EmailInformationListReplyTo_CollectionChanged;
            }, null);
        }

        /// <summary>
        /// The flag set by the constructor chooses between creating a new record and updating the
        /// one loaded by Id.
        /// </summary>
        private void SaveEmailList()
        {
            if (IsNewList)
            {
                AddNewList();
            }
            else
            {
                UpdateList();
            }
        }

        /// <summary>
        /// Clearing the results raises Reset on SearchResults, which has no new items and only
        /// refreshes. Name filters by SearchString, and Type passes the selected email type, -1 for
        /// All.
        /// </summary>
        private void Search()
        {
            if (SearchResults == null)
            {
                SearchResults = new ObservableCollection<EmailButton>();
            }
            else
            {
                SearchResults.Clear();
            }

            AsyncWorker.Execute(() => GetEmailInformationList(new GetEmailInformationListRequest
            {
                ById = false,
                Name = SearchString,
                Type = SelectedEmailType
            }), response =>
            {
                if (response.Success)
                {
                    foreach (var email in response.EmailInformationList)
                    {
                        // Addresses already in To, CC or BCC are left out of the results; Reply-To
                        // is not checked, so the Reply-To address can appear here.
                        if (EmailInformationListTo.All(e => e.Id != email.Id) &&
                            EmailInformationListCC.All(e => e.Id != email.Id) &&
                            EmailInformationListBCC.All(e => e.Id != email.Id))
                        {
                            var info = new EmailButton();
                            Mapper.Map(email, info);
                            SearchResults.Add(info);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        /// Dropping a contact back on the search results takes it off the list completely. It is
        /// removed from the main list and from To, CC and BCC. This also runs when Search adds
        /// results, but those never match a To, CC or BCC entry, so nothing is removed then.
        /// </summary>
        private void SearchResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailButton kvp in e.NewItems)
                {
                    RemoveFromMainList(kvp);
                    EmailInformationListTo.Remove(kvp);
                    EmailInformationListCC.Remove(kvp);
                    EmailInformationListBCC.Remove(kvp);
                }
            }

            //Refresh the collection items
            RefreshEmailLists();
        }

        /// <summary>
        /// Same as AddNewList except that it keeps the loaded Id and sets DateModified instead of
        /// DateCreated; the view closes only on success.
        /// </summary>
        private void UpdateList()
        {
            AsyncWorker.Execute(() => UpdateEmailListInformation(new UpdateEmailListInformationRequest
            {
                EmailListInformation = new EmailListInformation
                {
                    Id = Id,
                    DateModified = DateTime.Now,
                    IsActive = EmailListInformation.IsActive,
                    Name = EmailListInformation.Name,
                    Description = EmailListInformation.Description,
                    YardId = YardOptions.YardId,
                    EmailInformationList = EmailInformationList.ToList()
                }
            }), response =>
            {
                if (response.Success)
                {
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }
    }
}
