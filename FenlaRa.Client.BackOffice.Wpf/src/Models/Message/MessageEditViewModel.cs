/*
 * Backs an editing screen for a single message, including its text, colours, dates, priority,
 * category and the customers it is assigned to. The constructor sets the Id, creates empty
 * collections and defaults, then loads the category list from the back-office service; only after
 * that load succeeds does it load the message itself, or fill defaults for a new one. Customer
 * assignments are read from the service 30 rows at a time. Adding or removing customers goes to
 * the service straight away, and two private lists record what changed, so that Cancel can undo
 * those calls. Every service call runs through AsyncWorker, and its result is handled in a
 * callback that updates the bound properties or shows a status or message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
  /// <summary>
  /// Each setter below returns early when the value is unchanged, so bindings get a change
  /// notification only for real changes.
  /// </summary>
  public class MessageEditViewModel : StandardViewModel
  {
    /// <summary>
    /// Cached brush built on demand from _backgroundColor; setting BackgroundColor clears it so the
    /// next read builds it again.
    /// </summary>
    private Brush _backgroundBrush;
    /// <summary>
    /// Colour text as BrushConverter reads it; InitializeData sets it from a resource brush's
    /// Color.ToString(), for example "#FFRRGGBB".
    /// </summary>
    private string _backgroundColor;
    private DateTime? _beginDate;
    private Guid _categoryUdlvId;
    private ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> _colorList;
    private string _content;
    private Guid _createdByUserId;
    private string _createdByUserName;
    private int _currentPage;
    private string _customerAssignmentsSearchString;
    private bool _displayCashier;
    private bool _displayScale;
    private DateTime? _endDate;
    private Brush _foregroundBrush;
    private string _foregroundColor;
    private Guid _id;
    private bool _isDisabled;
    private bool _isEveryTime;
    /// <summary>
    /// Set only by LoadDefaults; a message loaded from the service leaves it false, and Close and
    /// GetCustomerResults branch on it.
    /// </summary>
    private bool _isNew;
    private bool _isPermanent;
    private ObservableCollection<MessageAssignmentDataViewModel> _messageAssignmentCollection;
    private ObservableCollection<UserDefinedComboListViewModel> _messageCategoryList;
    /// <summary>
    /// Assignments added during this editing session that were not removed earlier in it; on
    /// Cancel, UndoMessageAssignments deletes them again.
    /// </summary>
    private List<MessageAssignmentInformation> _newMessageAssignments;
    /// <summary>
    /// Assignments removed during this editing session; on Cancel, UndoMessageAssignments sends
    /// them back to the service to restore them.
    /// </summary>
    private List<MessageAssignmentInformation> _oldMessageAssignments;
    private int _totalPages;
    private DateTime _lastUpdate;
    private MessagePriorty _priority;
    private string _title;

    /// <summary>
    /// The order matters: Id must be set before LoadComboLists, whose callback passes it to
    /// LoadData, and InitializeData must create the collections that the asynchronous callbacks
    /// fill.
    /// </summary>
    public MessageEditViewModel(Guid id)
    {
      Id = id;
      InitializeData();
      LoadComboLists();
      LoadActions();
    }

    public ViewActionLite AddCustomerAssignmentsCommand { get; set; }

    /// <summary>
    /// Read-only; the view binds to it while the colour picker edits BackgroundColor.
    /// </summary>
    public Brush BackgroundBrush
    {
      get
      {
        // Once the brush has been built it is reused until BackgroundColor changes.
        if (_backgroundBrush != null)
            return _backgroundBrush;
        var conv = new BrushConverter();
        _backgroundBrush = conv.ConvertFrom(BackgroundColor) as SolidColorBrush;
        return _backgroundBrush;
      }
    }

    /// <summary>
    /// Null or empty input is ignored, so the colour can never be cleared back to nothing.
    /// </summary>
    public string BackgroundColor
    {
      get { return _backgroundColor; }
      set
      {
        if (string.IsNullOrEmpty(value))
          return;
        _backgroundColor = value;
        _backgroundBrush = null;
        // Notifies BackgroundBrush rather than BackgroundColor, because the bound brush is the
        // thing that has to redraw.
        NotifyChanged("BackgroundBrush");
      }
    }

    public DateTime? BeginDate
    {
      get { return _beginDate; }
      set
      {
        if (_beginDate == value)
          return;
        _beginDate = value;
        NotifyChanged("BeginDate");
      }
    }

    public Guid CategoryUdlvId
    {
      get { return _categoryUdlvId; }
      set
      {
        if (_categoryUdlvId == value)
          return;
        _categoryUdlvId = value;
        NotifyChanged("CategoryUdlvId");
      }
    }

    public ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> ColorList
    {
      get { return _colorList; }
      set
      {
        if (_colorList == value)
          return;
        _colorList = value;
        NotifyChanged("ColorList");
      }
    }

    public string Content
    {
      get { return _content; }
      set
      {
        if (_content == value)
          return;
        _content = value;
        NotifyChanged("Content");
      }
    }

    public Guid CreatedByUserId
    {
      get { return _createdByUserId; }
      set
      {
        if (_createdByUserId == value)
          return;
        _createdByUserId = value;
        NotifyChanged("CreatedByUserId");
      }
    }

    public string CreatedByUserName
    {
      get { return _createdByUserName; }
      set
      {
        if (_createdByUserName == value)
          return;
        _createdByUserName = value;
        NotifyChanged("CreatedByUserName");
      }
    }

    /// <summary>
    /// One-based page of the assignment grid, or 0 when LoadMessageAssignments finds no pages; the
    /// paging commands and reloads read it.
    /// </summary>
    public int CurrentPage
    {
      get { return _currentPage; }
      set
      {
        if (_currentPage == value)
          return;
        _currentPage = value;
        NotifyChanged("CurrentPage");
      }
    }

    public ViewActionLite CustomerAssignmentsClearSearchCommand { get; set; }

    public ViewActionLite CustomerAssignmentsSearchCommand { get; set; }

    public string CustomerAssignmentsSearchString
    {
      get { return _customerAssignmentsSearchString; }
      set
      {
        if (_customerAssignmentsSearchString == value)
          return;
        _customerAssignmentsSearchString = value;
        NotifyChanged("CustomerAssignmentsSearchString");
      }
    }

    public bool DisplayCashier
    {
      get { return _displayCashier; }
      set
      {
        if (_displayCashier == value)
          return;
        _displayCashier = value;
        NotifyChanged("DisplayCashier");
      }
    }

    public bool DisplayScale
    {
      get { return _displayScale; }
      set
      {
        if (_displayScale == value)
          return;
        _displayScale = value;
        NotifyChanged("DisplayScale");
      }
    }

    public ViewAction EditMessageAssignmentCommand { get; set; }

    public DateTime? EndDate
    {
      get { return _endDate; }
      set
      {
        if (_endDate == value)
          return;
        _endDate = value;
        NotifyChanged("EndDate");
      }
    }

    public ViewActionLite FirstCommand { get; set; }

    /// <summary>
    /// Built lazily and cached like BackgroundBrush, and cleared by the ForegroundColor setter.
    /// </summary>
    public Brush ForegroundBrush
    {
      get
      {
        if (_foregroundBrush == null)
        {
          var conv = new BrushConverter();
          _foregroundBrush = conv.ConvertFrom(ForegroundColor) as SolidColorBrush;
        }
        return _foregroundBrush;
      }
    }

    public string ForegroundColor
    {
      get { return _foregroundColor; }
      set
      {
        // As with BackgroundColor, empty input is ignored and only ForegroundBrush is notified.
        if (string.IsNullOrEmpty(value))
          return;
        _foregroundColor = value;
        _foregroundBrush = null;
        NotifyChanged("ForegroundBrush");
      }
    }

    public ViewAction GetMessageCommand { get; set; }

    public Guid Id
    {
      get { return _id; }
      set
      {
        if (_id == value)
          return;
        _id = value;
        NotifyChanged("Id");
      }
    }

    public bool IsDisabled
    {
      get { return _isDisabled; }
      set
      {
        if (_isDisabled == value)
          return;
        _isDisabled = value;
        NotifyChanged("IsDisabled");
      }
    }

    public bool IsEveryTime
    {
      get { return _isEveryTime; }
      set
      {
        if (_isEveryTime == value)
          return;
        _isEveryTime = value;
        NotifyChanged("IsEveryTime");
      }
    }

    public bool IsPermanent
    {
      get { return _isPermanent; }
      set
      {
        if (_isPermanent == value)
          return;
        _isPermanent = value;
        NotifyChanged("IsPermanent");
      }
    }

    public MessageEditViewModelLabels Labels { get; set; }

    public ViewActionLite LastCommand { get; set; }

    public DateTime LastUpdate
    {
      get { return _lastUpdate; }
      set
      {
        if (_lastUpdate == value)
          return;
        _lastUpdate = value;
        NotifyChanged("LastUpdate");
      }
    }

    public ObservableCollection<MessageAssignmentDataViewModel> MessageAssignmentCollection
    {
      get { return _messageAssignmentCollection; }
      set
      {
        if (_messageAssignmentCollection == value)
          return;
        _messageAssignmentCollection = value;
        NotifyChanged("MessageAssignmentCollection");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> MessageCategoryList
    {
      get { return _messageCategoryList; }
      set
      {
        if (_messageCategoryList == value)
          return;
        _messageCategoryList = value;
        NotifyChanged("MessageCategoryList");
      }
    }

    /// <summary>
    /// Rebuilt on every read; the CreatedByUserName and LastUpdate setters notify only their own
    /// names.
    /// </summary>
    public string MessageInfoText
    {
      get { return string.Format("Created by: {0}  Last Update: {1}", CreatedByUserName, LastUpdate); }
    }

    /// <summary>
    /// Projects each binding entry to its bare enum value; the list is rebuilt on every read.
    /// </summary>
    public List<MessagePriorty> MessagePriortyList
    {
      get { return EnumSupport.GetEnumForBinding<MessagePriorty>().Select(item => item.ItemType).ToList(); }
    }

    /// <summary>
    /// Returns the full binding entries rather than the bare values that MessagePriortyList gives.
    /// </summary>
    public List<EnumsForBinding<MessagePriorty>> MessagePriortyList2
    {
      get { return EnumSupport.GetEnumForBinding<MessagePriorty>(); }
    }

    public ViewActionLite NextCommand { get; set; }

    /// <summary>
    /// Plain auto-property that raises no change notification; LoadDefaults sets it to 0 and the
    /// Mapper call in LoadData may overwrite it.
    /// </summary>
    public int Number { get; set; }

    public ViewActionLite PreviousCommand { get; set; }

    public MessagePriorty Priority
    {
      get { return _priority; }
      set
      {
        if (_priority == value)
          return;
        _priority = value;
        NotifyChanged("Priority");
      }
    }

    public ViewActionLite RemoveCustomerAssignmentsCommand { get; set; }

    public ViewActionLite SelectedCustomerAssignmentCommand { get; set; }

    public string Title
    {
      get { return _title; }
      set
      {
        if (_title == value)
          return;
        _title = value;
        NotifyChanged("Title");
      }
    }

    /// <summary>
    /// Page count reported by the last successful assignment load; LoadMessageAssignments clamps
    /// requested pages to it.
    /// </summary>
    public int TotalPages
    {
      get { return _totalPages; }
      set
      {
        if (_totalPages == value)
          return;
        _totalPages = value;
        NotifyChanged("TotalPages");
      }
    }

    /// <summary>
    /// Opens the multi-select customer lookup; the chosen customers arrive later in
    /// GetCustomerResults, when that view closes.
    /// </summary>
    private void AddCustomers()
    {
      var events = new ViewResultEventSinks();
      events.ViewClosed += GetCustomerResults;
      Controller.Action("Customer", "CustomerLookupMultiSelectActiveOnly", null, events);
    }

    /// <summary>
    /// If the cast gives null, the response from ServiceHelper.PopulateNullResponse is returned
    /// instead, so callbacks can read Success and FailureInformation; the other service wrappers
    /// below do the same.
    /// </summary>
    private static AddMessageAssignmentsResponse AddMessageAssignments(AddMessageAssignmentsRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.AddMessageAssignments(request)) as
             AddMessageAssignmentsResponse ?? ServiceHelper.PopulateNullResponse<AddMessageAssignmentsResponse>();
    }

    /// <summary>
    /// Clearing the text makes the next request set IsShowAll, and the list restarts at page 1.
    /// </summary>
    private void ClearCustomerSearch()
    {
      CustomerAssignmentsSearchString = string.Empty;
      LoadMessageAssignments(1);
    }

    /// <summary>
    /// Cancel on a new message deletes the whole message, because GetCustomerResults may already
    /// have saved it through PreSaveMessage; Cancel on an existing message undoes only this
    /// session's assignment changes.
    /// </summary>
    private void Close(bool shouldSave)
    {
      if (shouldSave)
        Save();
      else if (_isNew)
        Delete(false);
      else
        UndoMessageAssignments();
    }

    /// <summary>
    /// With deleteAssignmentOnly true, the view stays open and page 1 of the assignments reloads;
    /// with false, the view closes on success.
    /// </summary>
    public void Delete(bool deleteAssignmentOnly)
    {
      AsyncWorker.Execute(() => DeleteMessage(new DeleteMessageRequest {Id = Id, DeleteAssignmentOnly = deleteAssignmentOnly}),
                          response =>
                          {
                            if (response.Success)
                            {
                              if (deleteAssignmentOnly)
                              {
                                StatusMessageHelper.Show("Customer Assignments were deleted.", ApplicationStatus.Ok, DispatcherPriority.ApplicationIdle);
                                LoadMessageAssignments(1); // Reload Assignments
                              }
                              else
                                Controller.CloseViewForModel(this);
                            }
                            else
                              StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                          },
                          this, ModelStatus.NewItem);
    }

    private static DeleteMessageResponse DeleteMessage(DeleteMessageRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteMessage(request)) as DeleteMessageResponse ??
             ServiceHelper.PopulateNullResponse<DeleteMessageResponse>();
    }

    private static DeleteMessageAssignmentsResponse DeleteMessageAssignments(DeleteMessageAssignmentsRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteMessageAssignments(request)) as DeleteMessageAssignmentsResponse ??
             ServiceHelper.PopulateNullResponse<DeleteMessageAssignmentsResponse>();
    }

    /// <summary>
    /// Turns the selected customers into assignment records with fresh Ids that point at this
    /// message, sends them to the service, then updates the session lists from the response.
    /// </summary>
    private void GetCustomerResults(object sender, ViewResultEventArgs args)
    {
      var customerLookupModel = args.ViewResult.Model as CustomerLookupMultiSelectViewModel;
      // A missing model or a cancelled lookup leaves everything unchanged.
      if (customerLookupModel == null || customerLookupModel.IsCancel)
        return;
      var newCustomerAssignments = customerLookupModel.SelectedCustomers.Select(x => new MessageAssignmentInformation
                                                                                    {
                                                                                      Id = Guid.NewGuid(),
                                                                                      CustomerId = x.Id,
                                                                                      MessageId = Id,
                                                                                    }).ToList();
      // An empty selection makes no service call.
      if (!newCustomerAssignments.Any()) return;

      if (_isNew)
      {
        // A new message must exist on the server before assignments can reference it, so it is
        // saved synchronously first; if that save fails, the add is skipped.
        if (PreSaveMessage())
          AsyncWorker.Execute(() => AddMessageAssignments(new AddMessageAssignmentsRequest
                                                          {
                                                            MessageId = Id,
                                                            MessageAssignments = newCustomerAssignments,
                                                          }),
                              response =>
                              {
                                if (response.Success)
                                {
                                  // Only customers not removed earlier in this session count as
                                  // new. Example: customer C was removed (and so sits in
                                  // _oldMessageAssignments) and is now added back. C is not put in
                                  // _newMessageAssignments, and the next line drops it from the
                                  // old list, so Cancel neither deletes nor restores C.
                                  _newMessageAssignments.AddRange(
                                    response.NewMessageAssignments.Where(
                                      x => _oldMessageAssignments.All(y => y.CustomerId != x.CustomerId)));
                                  _oldMessageAssignments.RemoveAll(x => response.NewMessageAssignments.Any(y => y.CustomerId == x.CustomerId));
                                  // Reloads the current page so that the grid shows the rows just
                                  // added.
                                  LoadMessageAssignments((short) CurrentPage);
                                  StatusMessageHelper.Show("Message Assignments Added", ApplicationStatus.Ok, DispatcherPriority.ApplicationIdle);
                                }
                                else
                                  StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                              });
      }
      else
        AsyncWorker.Execute(() => AddMessageAssignments(new AddMessageAssignmentsRequest
                                                        {
                                                          MessageId = Id,
                                                          MessageAssignments = newCustomerAssignments,
                                                        }),
                            response =>
                            {
                              if (response.Success)
                              {
                                _newMessageAssignments.AddRange(
                                  response.NewMessageAssignments.Where(
                                    x => _oldMessageAssignments.All(y => y.CustomerId != x.CustomerId)));
                                _oldMessageAssignments.RemoveAll(x => response.NewMessageAssignments.Any(y => y.CustomerId == x.CustomerId));
                                LoadMessageAssignments((short) CurrentPage);
                                StatusMessageHelper.Show("Message Assignments Added", ApplicationStatus.Ok, DispatcherPriority.ApplicationIdle);
                              }
                              else
                                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                            });
    }

    private static GetMessageResponse GetMessage(GetMessageRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetMessage(request)) as GetMessageResponse ??
             ServiceHelper.PopulateNullResponse<GetMessageResponse>();
    }

    /// <summary>
    /// Opens the message library lookup; GetMessageResults copies the chosen template's content
    /// when the view closes.
    /// </summary>
    private void GetMessage()
    {
      var events = new ViewResultEventSinks();
      events.ViewClosed += GetMessageResults;
      Controller.Action("Message", "MessageLibraryLookup", null, events);
    }

    private static GetMessageAssignmentsResponse GetMessageAssignments(GetMessageAssignmentsRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetMessageAssignments(request)) as GetMessageAssignmentsResponse ??
             ServiceHelper.PopulateNullResponse<GetMessageAssignmentsResponse>();
    }

    private static GetMessageComboListsResponse GetMessageComboLists(GetMessageComboListsRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetMessageComboLists(request)) as GetMessageComboListsResponse ??
             ServiceHelper.PopulateNullResponse<GetMessageComboListsResponse>();
    }

    /// <summary>
    /// Only Content is taken from the chosen library message; title, dates and other fields stay as
    /// they are.
    /// </summary>
    private void GetMessageResults(object sender, ViewResultEventArgs args)
    {
      var messageListLookupModel = args.ViewResult.Model as MessageLibraryLookupViewModel;
      if (messageListLookupModel == null)
        return;
      // If the lookup closes without a selection, the current content is kept.
      if (messageListLookupModel.SelectedMessage != null)
        Content = messageListLookupModel.SelectedMessage.Content;
    }

    /// <summary>
    /// Runs before any asynchronous load, so the collections and paging values exist when callbacks
    /// write to them.
    /// </summary>
    private void InitializeData()
    {
      MessageAssignmentCollection = new ObservableCollection<MessageAssignmentDataViewModel>();
      _oldMessageAssignments = new List<MessageAssignmentInformation>();
      _newMessageAssignments = new List<MessageAssignmentInformation>();
      // Starting at page 1 of 1 lets the first LoadMessageAssignments(1) pass its clamp before the
      // server reports the real page count.
      CurrentPage = 1;
      TotalPages = 1;
      MessageCategoryList = new ObservableCollection<UserDefinedComboListViewModel>();
      // The default background follows the application theme resource, converted to colour text so
      // the string-based setter can hold it.
      BackgroundColor = ((SolidColorBrush) GetBrushFromResource("CODE.Framework-Application-BackgroundBrush7")).Color.ToString();
      ForegroundColor = "#000000";
      Labels = new MessageEditViewModelLabels();
    }

    /// <summary>
    /// Delete, Save and Cancel go into Actions as view actions, while the remaining commands are
    /// exposed as properties for the view to bind to.
    /// </summary>
    private void LoadActions()
    {
      Actions.Add(new ViewAction("Delete", false,
                                 (a, o) => UserDelete(),
                                 null, "", "", "", 0, false, false,
                                 ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Remove"));
      Actions.Add(new ViewAction("Save", false, (a, o) => Close(true), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));
      Actions.Add(new ViewAction("Cancel", false, (a, o) => Close(false), null, "", "", "", 0, false,
                                 false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
      GetMessageCommand = new ViewAction("Lookup Standard Message", false, (a, o) => GetMessage(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);
      AddCustomerAssignmentsCommand = new ViewActionLite(o => AddCustomers(), text: Helper.GetTextOptionsText(TextBindingName.Info_addCustomers));
      RemoveCustomerAssignmentsCommand = new ViewActionLite(o => RemoveCustomers(), text: Helper.GetTextOptionsText(TextBindingName.Message_RemoveCustomers));
      CustomerAssignmentsClearSearchCommand = new ViewActionLite(o => ClearCustomerSearch(),text: Helper.GetTextOptionsText(TextBindingName.ClearSearch));
      CustomerAssignmentsSearchCommand = new ViewActionLite(o => SearchCustomersSearch(),text: Helper.GetTextOptionsText(TextBindingName.Search));
      NextCommand = new ViewActionLite(o => MoveToNextPage(), text: ">");
      PreviousCommand = new ViewActionLite(o => MoveToPreviousPage(), text: "<");
      FirstCommand = new ViewActionLite(o => MoveToFirstPage(), text: "<<");
      LastCommand = new ViewActionLite(o => MoveToLastPage(), text: ">>");
      // The command receives the clicked row as its parameter; see
      // SelectedCustomerAssignmentChanged.
      SelectedCustomerAssignmentCommand = new ViewActionLite(SelectedCustomerAssignmentChanged, text: string.Empty);
    }

    /// <summary>
    /// Asks for confirmation first; only a Yes answer deletes the whole message, and the view
    /// closes when that succeeds.
    /// </summary>
    private void UserDelete()
    {
      MessageBoxHelper.ShowWarning("Are you sure you want to delete this message?", "Message Deletion", MessageBoxButtons.YesNo,
                                   r =>
                                   {
                                     if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                       Delete(false);
                                   });
    }

    /// <summary>
    /// The colour palette is set at once; categories come from the service, and the message data
    /// loads only inside the success branch.
    /// </summary>
    private void LoadComboLists()
    {
      ColorList = ColorPallet.Standard;

      AsyncWorker.Execute(() => GetMessageComboLists(new GetMessageComboListsRequest()),
        response =>
        {
          if (response.Success)
          {
            foreach (var l in response.Categories)
            {
              MessageCategoryList.Add(new UserDefinedComboListViewModel {
                                                                          Id = l.Id,
                                                                          CodeValue = l.CodeValue
                                                                        });
            }
            // With no categories, the user is told to create them and the view is closed, since a
            // message needs a category; PreSaveMessage and Save read the first entry of this list.
            if (!MessageCategoryList.Any())
            {
              MessageBoxHelper.ShowExclamation("Message categories have not been set.  Set these in User Defined List Values to continue.",
                                               "Message Categories", MessageBoxButtons.OK);
              Controller.CloseViewForModel(this);
            }
            // Loading the message after the categories ensures its CategoryUdlvId can match an
            // entry that is already in the combo list.
            LoadData(Id);
          }
          else
            MessageBoxHelper.ShowError(response.FailureInformation, "Message Categories Load Error", MessageBoxButtons.OK);
        }, this, ModelStatus.Ready);
    }

    /// <summary>
    /// Guid.Empty marks a new message and leads to defaults; any other id is fetched from the
    /// service.
    /// </summary>
    private void LoadData(Guid id)
    {
      if (id != Guid.Empty)
        AsyncWorker.Execute(() => GetMessage(new GetMessageRequest { Id = id }),
          (response) =>
          {
            if (response.Success)
            {
              // Mapper.Map copies the matching fields from the message item onto this view model;
              // the three properties set next are assigned explicitly, and the creator name comes
              // from a field named CreateByUserName.
              Mapper.Map(response.MessageItem, this);
              CreatedByUserName = response.MessageItem.CreateByUserName;
              IsDisabled = response.MessageItem.IsDisabled;
              IsEveryTime = response.MessageItem.IsEveryTime;
              // The assignment grid loads only after the message loads successfully.
              LoadMessageAssignments(1);
            }
            else
            {
              MessageBoxHelper.ShowError(response.FailureInformation, "Message Load Error", MessageBoxButtons.OK);
            }
          }, this, ModelStatus.Ready);
      else
      {
        LoadDefaults();
      }
    }

    /// <summary>
    /// Gives a new message a fresh Id at once, so that assignments added before the first save can
    /// reference it.
    /// </summary>
    private void LoadDefaults()
    {
      Id = Guid.NewGuid();
      Number = 0;
      Title = string.Empty;
      IsDisabled = false;
      Content = string.Empty;
      CategoryUdlvId = Guid.Empty;
      IsPermanent = false;
      BeginDate = DateTime.Now;
      // The default display window runs ten days from now; a message opened at 09:00 on one day
      // ends at 09:00 ten days later.
      EndDate = DateTime.Now.AddDays(10);
      DisplayScale = false;
      DisplayCashier = false;
      Priority = MessagePriorty.Medium;
      LastUpdate = DateTime.Now;
      CreatedByUserId = Models.User.FenlaRaPrincipal.CurrentUserId;
      CreatedByUserName = Models.User.FenlaRaPrincipal.CurrentUserName;
      IsEveryTime = false;
      // Marks the message as not yet on the server, which sends GetCustomerResults through
      // PreSaveMessage and makes Cancel delete it.
      _isNew = true;
    }

    /// <summary>
    /// Requests one page of up to 30 assignments, filtered by the search text, and replaces the
    /// grid contents with the result.
    /// </summary>
    private void LoadMessageAssignments(short page)
    {
      // Clamps the page into 1..TotalPages, checking the lower bound first. Example: with
      // TotalPages 3, page 5 becomes 3; with TotalPages 0, page 1 fails the first test and becomes
      // 0.
      if (page < 1)
        page = 1;
      else if (page > TotalPages)
        page = (short) TotalPages;

      AsyncWorker.Execute(() => GetMessageAssignments(new GetMessageAssignmentsRequest
                                                      {
                                                        Id = Id,
                                                        Page = page,
                                                        Take = 30,
                                                        SearchText = CustomerAssignmentsSearchString,
                                                        IsShowAll = string.IsNullOrEmpty(CustomerAssignmentsSearchString)
                                                      }),
                          response =>
                          {
                            if (response.Success)
                            {
                              MessageAssignmentCollection.Clear();
                              TotalPages = response.TotalPages;
                              // A result with no pages sets CurrentPage to 0, so the paging guards
                              // treat the grid as empty.
                              CurrentPage = TotalPages == 0 ? 0 : response.Page;

                              // Each service row is copied into a grid row view model, which
                              // carries the IsSelected flag that RemoveCustomers reads.
                              MessageAssignmentCollection.AddRange(
                                    response.MessageAssignments.Select(
                                      item =>
                                        new MessageAssignmentDataViewModel
                                        {
                                          Id = item.Id,
                                          CustomerId = item.CustomerId,
                                          MessageId = item.MessageId,
                                          Viewed = item.Viewed,
                                          Company = item.Company,
                                          FirstName = item.FirstName,
                                          LastName = item.LastName,
                                        }));
                              // Raised explicitly so bindings to the collection property refresh
                              // once after the whole batch has been added.
                              NotifyChanged("MessageAssignmentCollection");
                            }
                            else
                              StatusMessageHelper.Show("Error in loading Message Assignments", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                          }, null, ModelStatus.Ready);
    }

    /// <summary>
    /// The four paging methods share the same guard-then-load pattern; the guards keep each one
    /// from reloading when it is already at the edge.
    /// </summary>
    private void MoveToFirstPage()
    {
      if (CurrentPage <= 1)
        return;

      CurrentPage = 1;
      LoadMessageAssignments((short) CurrentPage);
    }

    private void MoveToLastPage()
    {
      // Uses >= so that a CurrentPage of 0 with TotalPages 0 makes no request.
      if (CurrentPage >= TotalPages)
        return;

      CurrentPage = TotalPages;
      LoadMessageAssignments((short) CurrentPage);
    }

    private void MoveToNextPage()
    {
      if (CurrentPage >= TotalPages)
        return;

      CurrentPage++;
      LoadMessageAssignments((short) CurrentPage);
    }

    private void MoveToPreviousPage()
    {
      if (CurrentPage <= 1)
        return;

      CurrentPage--;
      LoadMessageAssignments((short) CurrentPage);
    }

    /// <summary>
    /// Blocking save used before the first assignments are added to a new message; returns true on
    /// success, and on failure shows a status message and returns false.
    /// </summary>
    private bool PreSaveMessage()
    {
      // Falls back to the first loaded category when none is chosen; this depends on
      // LoadComboLists having filled the list.
      if (CategoryUdlvId == Guid.Empty)
        CategoryUdlvId = MessageCategoryList[0].Id;

      var request = new SaveMessageRequest();
      Mapper.Map(this, request.MessageItem);
      var saveMessageResponse = SaveMessage(request);
      if (saveMessageResponse.Success)
        return true;
      StatusMessageHelper.Show(saveMessageResponse.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
      return false;
    }

    /// <summary>
    /// Removes the rows ticked in the grid through the service, then records the change in the
    /// session lists so that Cancel can restore the rows.
    /// </summary>
    private void RemoveCustomers()
    {
      var listToRemove =
        MessageAssignmentCollection.Where(x => x.IsSelected).ToList();
      // With nothing ticked, no request is sent.
      if (!listToRemove.Any())
        return;
      var removeCustomerAssignments = new List<MessageAssignmentInformation>();
      foreach (var m in listToRemove)
      {
        var messAssignmentInformation = new MessageAssignmentInformation();
        // Copies each ticked grid row's fields into a service assignment record.
        Mapper.Map(m, messAssignmentInformation);
        removeCustomerAssignments.Add(messAssignmentInformation);
      }
      AsyncWorker.Execute(() => DeleteMessageAssignments(new DeleteMessageAssignmentsRequest
                                                         {
                                                           MessageId = Id,
                                                           MessageAssignments = removeCustomerAssignments,
                                                         }),
                          response =>
                          {
                            if (response.Success)
                            {
                              var removeNewItems =
                                _newMessageAssignments.Where(x => removeCustomerAssignments.Any(y => y.CustomerId == x.CustomerId));
                              removeCustomerAssignments.RemoveAll(
                                x => removeNewItems.Any(y => y.CustomerId == x.CustomerId));
                              _newMessageAssignments.RemoveAll(x => removeCustomerAssignments.Any(y => y.CustomerId == x.CustomerId));
                              // Entries left in removeCustomerAssignments join
                              // _oldMessageAssignments, which UndoMessageAssignments sends back to
                              // the service if the user cancels.
                              _oldMessageAssignments.AddRange(removeCustomerAssignments);
                              // Reloads the current page; if that page no longer exists,
                              // LoadMessageAssignments clamps it to the new last page.
                              LoadMessageAssignments((short) CurrentPage);
                              StatusMessageHelper.Show("Message Assignments Removed", ApplicationStatus.Ok, DispatcherPriority.ApplicationIdle);
                            }
                            else
                              StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                          });
    }

    /// <summary>
    /// Public save used by the Save action via Close(true); it fills in a default category, maps
    /// this model into the request on the worker, and closes the view only when the service reports
    /// success.
    /// </summary>
    public void Save()
    {
      if (CategoryUdlvId == Guid.Empty)
        CategoryUdlvId = MessageCategoryList[0].Id;

      AsyncWorker.Execute(() => {
                                  var request = new SaveMessageRequest();
                                  Mapper.Map(this, request.MessageItem);
                                  foreach (var item in MessageAssignmentCollection)
                                  {
                                    var messItem = new MessageAssignmentInformation();
                                    Mapper.Map(item, messItem);
                                  }

                                  // Assignments are not part of this request; the add and remove
                                  // commands have already written them to the service.
                                  return SaveMessage(request);
                                },
                          response =>
                          {
                            if (response.Success)
                              Controller.CloseViewForModel(this);
                            else
                            {
                              MessageBoxHelper.Show(response.FailureInformation, "Message Save Error", MessageBoxButtons.OK, MessageBoxImages.Error);
                            }
                          }, null, ModelStatus.NewItem);
    }

    private static SaveMessageResponse SaveMessage(SaveMessageRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveMessage(request)) as SaveMessageResponse ??
             ServiceHelper.PopulateNullResponse<SaveMessageResponse>();
    }

    /// <summary>
    /// A new search always starts again from page 1.
    /// </summary>
    private void SearchCustomersSearch()
    {
      LoadMessageAssignments(1);
    }

    /// <summary>
    /// Toggles the selection flag of the clicked row; a parameter of any other type is ignored.
    /// </summary>
    private void SelectedCustomerAssignmentChanged(object obj)
    {
      var mess = obj as MessageAssignmentDataViewModel;
      if (mess == null)
        return;
      mess.IsSelected = !mess.IsSelected;
    }

    /// <summary>
    /// Reverses this session's assignment changes in two service calls: first delete the added
    /// assignments, then re-add the removed ones. The view closes only if every step succeeds.
    /// </summary>
    private void UndoMessageAssignments()
    {
      // With nothing added in this session, the delete step is skipped and only the re-add runs.
      if (_newMessageAssignments.Any())
        AsyncWorker.Execute(() => DeleteMessageAssignments(new DeleteMessageAssignmentsRequest
                                                           {
                                                             MessageId = Id,
                                                             MessageAssignments = _newMessageAssignments,
                                                           }),
                            deleteResponse =>
                            {
                              // The re-add starts only after the delete succeeds; if the delete
                              // fails, an error status is shown and the view stays open.
                              if (deleteResponse.Success)
                                AsyncWorker.Execute(() => AddMessageAssignments(new AddMessageAssignmentsRequest
                                                                                {
                                                                                  MessageId = Id,
                                                                                  MessageAssignments = _oldMessageAssignments,
                                                                                }),
                                                    addResponse =>
                                                    {
                                                      if (addResponse.Success)
                                                        Controller.CloseViewForModel(this);
                                                      else
                                                        StatusMessageHelper.Show(addResponse.FailureInformation, ApplicationStatus.Error,
                                                                                 DispatcherPriority.ApplicationIdle);
                                                    }, null, ModelStatus.Ready);
                              else
                                StatusMessageHelper.Show(deleteResponse.FailureInformation, ApplicationStatus.Error,
                                                         DispatcherPriority.ApplicationIdle);
                            }, null, ModelStatus.Ready);
      else
        AsyncWorker.Execute(() => AddMessageAssignments(new AddMessageAssignmentsRequest
                                                        {
                                                          MessageId = Id,
                                                          MessageAssignments = _oldMessageAssignments,
                                                        }),
                            addResponse =>
                            {
                              if (addResponse.Success)
                                Controller.CloseViewForModel(this);
                              else
                                StatusMessageHelper.Show(addResponse.FailureInformation, ApplicationStatus.Error,
                                                         DispatcherPriority.ApplicationIdle);
                            }, null, ModelStatus.Ready);
    }
  }
}
