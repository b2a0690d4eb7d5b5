/*
 * Backs a WPF dialog for adding, updating and deleting email records. It works either on one
 * record fetched by id or on the list attached to a reference id, optionally with per-yard
 * dispatch notification settings. The constructors set the mode flags, wire the ViewActions, put
 * the form in add mode and start loading. With dispatch included, the yard permission list loads
 * first and its callback then loads the emails, so each entry is built with that yard list. Loaded
 * entries fill Emails, the first becomes SelectedEmail, and the form flips to update mode. Save,
 * update and delete go through AsyncWorker to the back-office service and, on success, clear the
 * fields and reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    /// <summary>
    /// The form switches between add mode and update mode through AddEmailVisibility and
    /// UpdateEmailVisibility. The standalone Name, Email, Description and IsActive properties are
    /// the form fields copied into new records, while existing records are sent from SelectedEmail.
    /// </summary>
    public class EditEmailViewModel : ViewModel
    {
        #region Private Constants

        private const string CANCELCOMMAND = "Close";
        private const string DELETECOMMAND = "Delete";
        private const string EMAILADD = "Add Email Information";
        private const string EMAILUPDATE = "Update Email Information";
        private const string SAVECOMMAND = "Add";
        /// <summary>
        /// Each toggle caption names the mode the toggle switches to, not the current one. The add
        /// mode shows TOGGLEUPDATE and the update mode shows TOGGLEADD, set by the two visibility
        /// setters.
        /// </summary>
        private const string TOGGLEADD = "Add New";
        private const string TOGGLEUPDATE = "Update Exisiting";
        private const string UPDATECOMMAND = "Update";

        #endregion

        #region Private Variables

        private Visibility _addEmailVisibility;

        /// <summary>
        /// Starts collapsed, so the dispatch section stays hidden unless the list constructor is
        /// called with includeDispatch set to true.
        /// </summary>
        private Visibility _dispatchEmailVisibility = Visibility.Collapsed;

        private string _addUpdateToggleContent;

        private string _cancelCmdContent;

        private bool _canSave;

        private string _deleteCmdContent;

        private string _description;

        private string _email;

        private bool _isActive;
        private string _name;

        private string _saveCmdContent;

        private EmailDispatchDataModel _selectedEmail;

        private string _title;

        private string _updateCmdContent;

        private Visibility _updateEmailVisibility;

        /// <summary>
        /// Yards the user may access, with duplicates removed, filled by LoadYardList and handed to
        /// every EmailButton2 and EmailDispatchDataModel built here. It stays null when dispatch is
        /// not included or when the yard call fails.
        /// </summary>
        private List<YardListDataViewModel> _userYardList;

        #endregion

        #region Constructors

        /// <summary>
        /// Single-record mode: ById makes a successful update reload just this record through
        /// GetEmail. IncludeDispatch keeps its default of false, so no yard list is loaded and no
        /// dispatch data is requested.
        /// </summary>
        public EditEmailViewModel(Guid emailId)
        {
            ById = true;
            EmailType = EmailType.None;
            EmailId = emailId;
            LoadActions();
            Initialize();
            // The load runs asynchronously, so the constructor returns before Emails is filled.
            GetEmail();
            CanAdd = true;
            CanEdit = true;
            // Delete stays disabled here. The DeleteCmd can-execute delegate reads CanDelete, and
            // InvalidateAllActions makes the actions query it again.
            CanDelete = false;
            InvalidateAllActions();
        }

        /// <summary>
        /// List mode for all emails attached to refId. RefId also serves as the user id for the
        /// yard permission request.
        /// </summary>
        public EditEmailViewModel(EmailType type, Guid refId, bool includeDispatch = false)
        {
            // Must be set before Initialize, which reads it to decide whether to load the yard
            // list.
            IncludeDispatch = includeDispatch;
            if (includeDispatch)
                DispatchEmailVisibility = Visibility.Visible;
            EmailType = type;
            RefId = refId;
            LoadActions();
            Initialize();
            // With dispatch, Initialize has already started LoadYardList, whose callback calls
            // GetEmails once the yards are known. Skipping the call here avoids a second, earlier
            // load whose entries would be built with a null yard list.
            if (!includeDispatch)
                GetEmails();
            CanAdd = true;
            CanEdit = true;
            CanDelete = true;
            InvalidateAllActions();
        }

        #endregion

        #region Public Properties

        public bool IncludeDispatch { get; set; }

        public Visibility DispatchEmailVisibility
        {
            get { return _dispatchEmailVisibility; }
            set
            {
                _dispatchEmailVisibility = value;
                NotifyChanged("DispatchEmailVisibility");
            }
        }

        /// <summary>
        /// Setting Visible also switches the toggle caption to offer update mode. Setting Collapsed
        /// or Hidden leaves the caption as it was.
        /// </summary>
        public Visibility AddEmailVisibility
        {
            get { return _addEmailVisibility; }
            set
            {
                _addEmailVisibility = value;
                if (_addEmailVisibility == Visibility.Visible)
                    AddUpdateToggleContent = TOGGLEUPDATE;
                NotifyChanged("AddEmailVisibility");
            }
        }

        public ViewAction AddUpdateToggleCmd { get; set; }

        public string AddUpdateToggleContent
        {
            get { return _addUpdateToggleContent; }
            set
            {
                _addUpdateToggleContent = value;
                NotifyChanged("AddUpdateToggleContent");
            }
        }

        /// <summary>
        /// True only from the id constructor. It decides whether a successful update reloads
        /// through GetEmail or GetEmails.
        /// </summary>
        public bool ById { get; set; }

        public bool CanAdd { get; set; }

        public ViewAction CancelCmd { get; set; }

        public string CancelCmdContent
        {
            get { return _cancelCmdContent; }
            set
            {
                _cancelCmdContent = value;
                NotifyChanged("CancelCmdContent");
            }
        }

        /// <summary>
        /// An auto-property without change notification. After it changes, InvalidateAllActions has
        /// to run before DeleteCmd picks up the new value.
        /// </summary>
        public bool CanDelete { get; set; }

        public bool CanEdit { get; set; }

        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                _canSave = value;
                NotifyChanged("CanSave");
            }
        }

        public ViewAction DeleteCmd { get; set; }

        public string DeleteCmdContent
        {
            get { return _deleteCmdContent; }
            set
            {
                _deleteCmdContent = value;
                NotifyChanged("DeleteCmdContent");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                NotifyChanged("Email");
            }
        }

        /// <summary>
        /// The record id requested by GetEmail in single-record mode.
        /// </summary>
        public Guid EmailId { get; set; }
        /// <summary>
        /// Created on the first load and cleared in place on later loads, so bindings to the
        /// existing collection keep working.
        /// </summary>
        public ObservableCollection<EmailButton2> Emails { get; set; }

        public EmailType EmailType { get; set; }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                NotifyChanged("IsActive");
            }
        }
        /// <summary>
        /// Has no field of its own and is derived from SelectedEmail, so the SelectedEmail setter
        /// raises this notification as well.
        /// </summary>
        public bool IsUpdateEnabled
        {
            get { return SelectedEmail != null; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        /// The reference id that filters the email list, and also the UserId sent when loading yard
        /// permissions.
        /// </summary>
        public Guid RefId { get; set; }

        public ViewAction SaveCmd { get; set; }

        public string SaveCmdContent
        {
            get { return _saveCmdContent; }
            set
            {
                _saveCmdContent = value;
                NotifyChanged("SaveCmdContent");
            }
        }
        /// <summary>
        /// Receives the first EmailButton2 entry from Emails when a load finishes. The setter
        /// raises IsUpdateEnabled too, since that property depends on it.
        /// </summary>
        public EmailDispatchDataModel SelectedEmail
        {
            get { return _selectedEmail; }
            set
            {
                _selectedEmail = value;
                NotifyChanged("SelectedEmail");
                NotifyChanged("IsUpdateEnabled");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyChanged("Title");
            }
        }
        public ViewAction UpdateCmd { get; set; }

        public string UpdateCmdContent
        {
            get { return _updateCmdContent; }
            set
            {
                _updateCmdContent = value;
                NotifyChanged("UpdateCmdContent");
            }
        }
        /// <summary>
        /// Visible switches the toggle caption to offer add mode. Initialize sets Hidden rather
        /// than Collapsed, which leaves the caption unchanged.
        /// </summary>
        public Visibility UpdateEmailVisibility
        {
            get { return _updateEmailVisibility; }
            set
            {
                _updateEmailVisibility = value;
                if (_updateEmailVisibility == Visibility.Visible)
                    AddUpdateToggleContent = TOGGLEADD;
                NotifyChanged("UpdateEmailVisibility");
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Each service wrapper calls the service through ServiceHelper. When the result is not of
        /// the expected response type, it falls back to PopulateNullResponse, so the AsyncWorker
        /// callbacks get a response object on which to check Success.
        /// </summary>
        private static AddEmailInformationResponse AddEmailInformation(AddEmailInformationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.AddEmailInformation(request), false) as AddEmailInformationResponse ??
                   ServiceHelper.PopulateNullResponse<AddEmailInformationResponse>();
        }

        private static DeleteEmailInformationResponse DeleteEmailInformation(DeleteEmailInformationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteEmailInformation(request), false) as DeleteEmailInformationResponse ??
                   ServiceHelper.PopulateNullResponse<DeleteEmailInformationResponse>();
        }

        private static GetEmailInformationByIdResponse GetEmailInformationById(GetEmailInformationByIdRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetEmailInformationById(request), false) as GetEmailInformationByIdResponse ??
                   ServiceHelper.PopulateNullResponse<GetEmailInformationByIdResponse>();
        }

        private static GetEmailInformationListResponse GetEmailInformationList(GetEmailInformationListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetEmailInformationList(request), false) as GetEmailInformationListResponse ??
                   ServiceHelper.PopulateNullResponse<GetEmailInformationListResponse>();
        }

        private static UpdateEmailInformationResponse UpdateEmailInformation(UpdateEmailInformationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateEmailInformation(request), false) as UpdateEmailInformationResponse ??
                   ServiceHelper.PopulateNullResponse<UpdateEmailInformationResponse>();
        }

        /// <summary>
        /// Saves a new email built from the form fields.
        /// </summary>
        private void AddEmailInformation()
        {
            // With nothing selected, a fresh model is created with the yard list. With a
            // selection, the form values are written over the selected entry's model.
            if (SelectedEmail == null)
                SelectedEmail = new EmailDispatchDataModel(_userYardList);
            // Copies this view model's form values onto the email model before validation.
            Mapper.Map(this, SelectedEmail.Email);
            // An invalid address shows a status message inside IsValidEmail, and nothing is sent.
            if (IsValidEmail(SelectedEmail.Email.Email))
            {
                // The request object is built from the model rather than from the form, so Id,
                // RefId, RefType and UnChangedEmail already held by the model are carried along.
                // DateModified is the client's local time.
                var email = new EmailInformation
                {
                    DateModified = DateTime.Now,
                    Description = SelectedEmail.Email.Description,
                    Name = SelectedEmail.Email.Name,
                    Email = SelectedEmail.Email.Email,
                    UnChangedEmail = SelectedEmail.Email.UnChangedEmail,
                    Id = SelectedEmail.Email.Id,
                    IsActive = SelectedEmail.Email.IsActive,
                    RefId = SelectedEmail.Email.RefId,
                    RefType = SelectedEmail.Email.RefType
                };

                // Each enabled send type contributes one record per selected status. For example,
                // two enabled types with three and one selected statuses give four
                // DispatchEmailInformation records.
                if (IncludeDispatch)
                {
                    email.DispatchEmailInfo = new List<DispatchEmailInformation>();
                    foreach (var dis in SelectedEmail.DispatchEmailSendList.Where(itm=>itm.IsEnabled))
                    {
                        foreach (var status in dis.Statuses.Where(s => s.IsSelected))
                        {
                            var dispatchEmailInformation = new DispatchEmailInformation
                            {
                                Id = status.Id ,
                                EmailId = email.Id,
                                DispatchEmailSendType = (int)dis.DispatchEmailSendType,
                                Status = status.Value,
                                YardId = status.YardId
                            };
                            email.DispatchEmailInfo.Add(dispatchEmailInformation);
                        }
                    }
                }

                // The first delegate makes the service call and the second handles its response.
                AsyncWorker.Execute(() => AddEmailInformation(new AddEmailInformationRequest { EmailInformation = email, ForDispatch = IncludeDispatch }), response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmailSavedStatus).Text, ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
                        // On success the form is cleared and the list reloaded. The reload
                        // reselects the first entry and keeps update mode when entries exist.
                        ClearInformation();
                        GetEmails();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                });
            }
        }

        /// <summary>
        /// Flips between the two modes. Entering add mode also drops the selection and clears the
        /// fields so a new record starts empty, while entering update mode keeps the current
        /// selection.
        /// </summary>
        private void AddUpdateToggle()
        {
            // Any value other than Visible counts as update mode, so the else branch switches to
            // add mode.
            if (AddEmailVisibility == Visibility.Visible)
            {
                AddEmailVisibility = Visibility.Collapsed;
                UpdateEmailVisibility = Visibility.Visible;
                Title = EMAILUPDATE;
            }
            else
            {
                AddEmailVisibility = Visibility.Visible;
                UpdateEmailVisibility = Visibility.Collapsed;
                Title = EMAILADD;
                SelectedEmail = null;

                ClearInformation();
            }
        }

        private void Cancel()
        {
            Controller.CloseViewForModel(this); // Close the view
        }

        /// <summary>
        /// Resets only the form fields. SelectedEmail and Emails are left as they are.
        /// </summary>
        private void ClearInformation()
        {
            Name = string.Empty;
            Email = string.Empty;
            Description = string.Empty;
            IsActive = false;
        }

        /// <summary>
        /// Callback from the confirmation box. Any answer other than Yes does nothing.
        /// </summary>
        private void DeleteEmailConfirmed(CODE.Framework.Wpf.Mvvm.MessageBoxResult result)
        {
            if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
            {
                // The id is read from SelectedEmail when the background call runs, not when the
                // box was shown.
                AsyncWorker.Execute(() => DeleteEmailInformation(new DeleteEmailInformationRequest { Id = SelectedEmail.Email.Id }), response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmailDeletedStatus).Text, ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
                        // Clears the form and reloads the list, after which the first remaining
                        // entry, if any, is selected.
                        ClearInformation();
                        GetEmails();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                });
            }
        }

        /// <summary>
        /// Asks for confirmation before deleting. Without a selection, no box is shown.
        /// </summary>
        private void DeleteEmailRequest()
        {
            if (SelectedEmail == null)
                return;
            // The confirmation text is a format string, filled with the selected entry's name as
            // its first argument.
            MessageBoxHelper.Show(
                string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmailDeleteConfirmation).Text, SelectedEmail.Email.Name),
                buttons: MessageBoxButtons.YesNo,
                icon: MessageBoxImages.Question,
                callback: DeleteEmailConfirmed, priority: DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Loads the single record EmailId into Emails, using the same mapping steps as GetEmails.
        /// </summary>
        private void GetEmail()
        {
            if (Emails == null)
                Emails = new ObservableCollection<EmailButton2>();
            else
                Emails.Clear();

            AsyncWorker.Execute(() => GetEmailInformationById(new GetEmailInformationByIdRequest { Id = EmailId, IncludeDispatch = IncludeDispatch }), response =>
            {
                if (response.Success)
                {
                    var email = new EmailButton2(_userYardList);
                    // The entry is added only when Mapper.Map reports success; otherwise Emails
                    // stays empty.
                    if (Mapper.Map(response.EmailInformation, email.Email))
                    {
                        // For each dispatch record, the send-list entry with the same numeric send
                        // type is enabled and given the record's Id, YardId and Status. Records
                        // whose type has no entry are ignored, and when several records share a
                        // type, the last one's values remain.
                        if (IncludeDispatch && response.EmailInformation.DispatchEmailInfo.Any())
                        {
                            foreach (var disp in response.EmailInformation.DispatchEmailInfo)
                            {
                                var dispMod = email.DispatchEmailSendList.FirstOrDefault(itm => (int)itm.DispatchEmailSendType == disp.DispatchEmailSendType);
                                if (dispMod != null)
                                {
                                    dispMod.IsEnabled = true;
                                    dispMod.Id = disp.Id;
                                    dispMod.YardId = disp.YardId;
                                    dispMod.Status = disp.Status;
                                }
                            }
                        }
                        Emails.Add(email);

                        if (SelectedEmail == null)
                            SelectedEmail = new EmailDispatchDataModel(_userYardList);

                        SelectedEmail.Email = email.Email;
                        // UnChangedEmail keeps the address as loaded, and later saves send it
                        // alongside the possibly edited Email.
                        email.Email.UnChangedEmail = response.EmailInformation.Email;
                    }
                    // Enters update mode only when something loaded and update mode is not already
                    // shown, so a reload after a save does not flip back to add mode.
                    if (Emails.Any() && UpdateEmailVisibility != Visibility.Visible)
                        AddUpdateToggle();

                    // Replaces whatever was assigned above with the first loaded entry, or with
                    // null when nothing mapped.
                    SelectedEmail = Emails.FirstOrDefault();
                    // In dispatch mode the first send type is preselected so its details show at
                    // once.
                    if (IncludeDispatch && SelectedEmail != null)
                        SelectedEmail.SelectedDispatchSendType = SelectedEmail.DispatchEmailSendList.FirstOrDefault();
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Loads every email for RefId, first emptying Emails so stale entries never mix with the
        /// new ones.
        /// </summary>
        private void GetEmails()
        {
            if (Emails == null)
                Emails = new ObservableCollection<EmailButton2>();
            else
                Emails.Clear();

            // The request always sets ById to true, and RefId picks whose emails come back.
            AsyncWorker.Execute(() => GetEmailInformationList(new GetEmailInformationListRequest { ById = true, RefId = RefId, IncludeDispatch = IncludeDispatch }), response =>
            {
                if (response.Success)
                {
                    foreach (var item in response.EmailInformationList)
                    {
                        var email = new EmailButton2(_userYardList);
                        if (Mapper.Map(item, email.Email))
                        {
                            if (IncludeDispatch && item.DispatchEmailInfo.Any())
                            {
                                foreach (var disp in item.DispatchEmailInfo)
                                {
                                    var dispMod = email.DispatchEmailSendList.FirstOrDefault(itm => (int)itm.DispatchEmailSendType == disp.DispatchEmailSendType);
                                    if (dispMod != null)
                                    {
                                        dispMod.IsEnabled = true;
                                        dispMod.Id = disp.Id;
                                        dispMod.YardId = disp.YardId;
                                        dispMod.Status = disp.Status;
                                    }
                                }
                            }
                            Emails.Add(email);
                            // Records the address as loaded, as in GetEmail, so updates can send
                            // the previous value next to the edited one.
                            email.Email.UnChangedEmail = item.Email;
                        }
                    }
                    // Same mode rule as in GetEmail: switch to update mode only when entries exist
                    // and it is not already visible.
                    if (Emails.Any() && UpdateEmailVisibility != Visibility.Visible)
                        AddUpdateToggle();

                    SelectedEmail = Emails.FirstOrDefault();
                    if (IncludeDispatch && SelectedEmail!=null)
                        SelectedEmail.SelectedDispatchSendType = SelectedEmail.DispatchEmailSendList.FirstOrDefault();
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Puts the form into add mode with its captions and empty fields.
        /// </summary>
        private void Initialize()
        {
            AddEmailVisibility = Visibility.Visible;
            UpdateEmailVisibility = Visibility.Hidden;
            Title = EMAILADD;
            SaveCmdContent = SAVECOMMAND;
            UpdateCmdContent = UPDATECOMMAND;
            CancelCmdContent = CANCELCOMMAND;
            DeleteCmdContent = DELETECOMMAND;
            ClearInformation();
            // The yard list is needed only for dispatch, and its callback starts the email load.
            if (IncludeDispatch)
                LoadYardList();
        }

        /// <summary>
        /// Same wrapper pattern, but against the security service.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request), false) as GetYardsPermissionResponse ??
                   ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        /// <summary>
        /// Fetches the yards the RefId user may access, then loads the emails whatever the outcome.
        /// </summary>
        private void LoadYardList()
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()
            {
                UserId = RefId
            }), response =>
            {
                if (response.Success)
                {
                    _userYardList = new List<YardListDataViewModel>();
                    // Keeps the first yard of each Id. For example, yards with Ids A, A and B
                    // become two entries, A and B.
                    foreach (var item in response.Yards.GroupBy(y=>y.Id).Select(y=>y.First()))
                    {
                        var m = new YardListDataViewModel();
                        Mapper.Map(item, m);
                        _userYardList.Add(m);
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                }
                // Runs after success and failure alike, so on failure the emails still load, with
                // a null yard list.
                GetEmails();
            }, this);
            
        }

        /// <summary>
        /// Checks the shape of an address against a strict pattern, ignoring case, and reports
        /// failures in the status bar.
        /// </summary>
        private bool IsValidEmail(string emailAddress)
        {
            const string patternStrict =
                @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
            var result =  System.Text.RegularExpressions.Regex.IsMatch(emailAddress, patternStrict, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!result)
                StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmailInvalidStatus).Text, ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);

            return result;
        }

        /// <summary>
        /// Creates the commands, each calling one private method. DeleteCmd is the only one with a
        /// can-execute delegate, which reads CanDelete.
        /// </summary>
        private void LoadActions()
        {
            SaveCmd = new ViewAction(SaveCmdContent, false, (a, o) => AddEmailInformation());
            UpdateCmd = new ViewAction(UpdateCmdContent, false, (a, o) => UpdateEmailInformation());
            CancelCmd = new ViewAction(CancelCmdContent, false, (a, o) => Cancel());
            DeleteCmd = new ViewAction(CancelCmdContent, false, (a, o) => DeleteEmailRequest(), (a, o) => CanDelete);
            AddUpdateToggleCmd = new ViewAction(AddUpdateToggleContent, false, (a, o) => AddUpdateToggle());
        }

        /// <summary>
        /// Saves changes to an existing email.
        /// </summary>
        private void UpdateEmailInformation()
        {
            // Without a selection, a new model is filled from the form. With a selection, its
            // model is sent as it is, so edits are expected on SelectedEmail rather than on the
            // form fields.
            if (SelectedEmail == null)
            {
                SelectedEmail = new EmailDispatchDataModel(_userYardList);
                Mapper.Map(this, SelectedEmail.Email);
            }

            if (IsValidEmail(SelectedEmail.Email.Email))
            {
                var email = new EmailInformation
                {
                    DateModified = DateTime.Now,
                    Description = SelectedEmail.Email.Description,
                    Name = SelectedEmail.Email.Name,
                    Email = SelectedEmail.Email.Email,
                    UnChangedEmail = SelectedEmail.Email.UnChangedEmail,
                    Id = SelectedEmail.Email.Id,
                    IsActive = SelectedEmail.Email.IsActive,
                    RefId = SelectedEmail.Email.RefId,
                    RefType = SelectedEmail.Email.RefType
                };
                // Flattens enabled send types and selected statuses into records exactly as
                // AddEmailInformation does.
                if (IncludeDispatch)
                {
                    email.DispatchEmailInfo = new List<DispatchEmailInformation>();
                    foreach (var dis in SelectedEmail.DispatchEmailSendList.Where(itm => itm.IsEnabled))
                    {
                        foreach (var status in dis.Statuses.Where(s => s.IsSelected))
                        {
                            var dispatchEmailInformation = new DispatchEmailInformation
                            {
                                Id = status.Id,
                                EmailId = email.Id,
                                DispatchEmailSendType = (int)dis.DispatchEmailSendType,
                                Status = status.Value,
                                YardId = status.YardId
                            };
                            email.DispatchEmailInfo.Add(dispatchEmailInformation);
                        }
                    }
                }

                AsyncWorker.Execute(() => UpdateEmailInformation(new UpdateEmailInformationRequest { EmailInformation = email, ForDispatch = IncludeDispatch }), response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmailSavedStatus).Text, ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
                        ClearInformation();
                        // The reload matches the mode this view model was built in: one record by
                        // id, or the whole list.
                        if (ById)
                            GetEmail();
                        else
                            GetEmails();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                });
            }
        }
        #endregion
    }
}
