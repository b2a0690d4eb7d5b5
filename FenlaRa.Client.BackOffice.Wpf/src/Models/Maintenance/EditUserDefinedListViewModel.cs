/*
 * Backs a maintenance screen for user-defined lists and their code values. LoadData fetches all
 * lists from the back-office service, wraps each in a UserDefinedList that holds
 * UserDefinedListValue rows, and selects the first list. Selecting a list selects its first row,
 * and selecting a row moves the edit and focus flags onto it. Add Row appends a row to the
 * selected list, while each row's remove command asks the service whether it may be deleted before
 * dropping it locally. SaveData sends every list and row back in one request, and editing a row's
 * loaded report description raises a warning that can keep, save or revert the change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{

    /// <summary>
    /// Holds the editor state. SelectedUserDefinedList must be non-null before
    /// SelectedUserDefinedValue is set, because that setter walks the selected list's rows; this is
    /// why the constructor assigns an empty list.
    /// </summary>
    public class EditUserDefinedListViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// Result of the role permission check. It is the only input to CanSave, so it alone
        /// enables the Save action.
        /// </summary>
        private bool _canEditValues;
        private string _selectedItemDisplay;
        private UserDefinedList _selectedUserDefinedList;
        private UserDefinedListValue _selectedUserDefinedValue;

        #endregion

        #region Properties

        /// <summary>
        /// Bound to adding a row. Unlike Save it has no canExecute, so it does not depend on the
        /// permission check.
        /// </summary>
        public ViewAction AddRowCommand { get; set; }

        public ObservableCollection<UserDefinedList> ObservableUserDefinedList { get; set; }

        /// <summary>
        /// Gets or sets the selected item display.
        /// </summary>
        /// <value>The selected item display.</value>
        public string SelectedItemDisplay
        {
            get { return _selectedItemDisplay; }
            set
            {
                _selectedItemDisplay = value;
                NotifyChanged("SelectedItemDisplay");
            }
        }

        /// <summary>
        /// Gets or sets the selected user defined list.
        /// </summary>
        /// <value>The selected user defined list.</value>
        public UserDefinedList SelectedUserDefinedList
        {
            get { return _selectedUserDefinedList; }
            set
            {
                // The field is stored before the null check, so assigning null clears the
                // selection without a change notification and leaves the display text as it was.
                _selectedUserDefinedList = value;
                if (_selectedUserDefinedList == null) return;
                // Selecting a list selects its first row, if it has one, through the
                // SelectedUserDefinedValue setter, which moves the edit flags to that row. An
                // empty list keeps the previous row reference.
                if (_selectedUserDefinedList.ObservableUserDefinedValues.Count > 0)
                {
                    SelectedUserDefinedValue = _selectedUserDefinedList.ObservableUserDefinedValues[0];
                }
                NotifyChanged("SelectedUserDefinedList");
                // For example, a list whose CodeMast is "Colors" shows "Items for Colors".
                SelectedItemDisplay = "Items for " + value.CodeMast;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Gets or sets the selected user defined value.
        /// </summary>
        /// <value>The selected user defined value.</value>
        public UserDefinedListValue SelectedUserDefinedValue
        {
            get { return _selectedUserDefinedValue; }
            set
            {
                _selectedUserDefinedValue = value;
                // Only rows of the currently selected list are reset. The field is assigned first,
                // so the new row is included here if it was already flagged, and it is flagged
                // again just below.
                foreach (var listValues in SelectedUserDefinedList.ObservableUserDefinedValues.Where(e => e.IsTextEditEnabled))
                {
                    listValues.IsTextEditEnabled = false;
                    listValues.IsValueTextBoxFocused = false;
                }
                // A null value leaves every row in the selected list non-editable.
                if (value != null)
                {
                    _selectedUserDefinedValue.IsTextEditEnabled = true;
                    _selectedUserDefinedValue.IsValueTextBoxFocused = true;
                }
                NotifyChanged("SelectedUserDefinedValue");
            }
        }

        /// <summary>
        /// Kept as a property so the constructor can add it to Actions; its enabled state comes
        /// from CanSave.
        /// </summary>
        private ViewAction SaveAction { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditUserDefinedListViewModel" /> class.
        /// </summary>
        public EditUserDefinedListViewModel()
        {
            // Permissions load first, so _canEditValues is set before SaveAction's canExecute is
            // ever queried.
            LoadRolePermissions();
            ObservableUserDefinedList = new ObservableCollection<UserDefinedList>();
            // An empty list is selected so the SelectedUserDefinedValue setter has a list to walk
            // before LoadData runs. It has no rows, so no row is selected here.
            SelectedUserDefinedList = new UserDefinedList(this);
            SaveAction = new ViewAction("Save", execute: (a, o) => SaveData(), canExecute: (a, o) => CanSave(), brushResourceKey: "CODE.Framework-Icon-Save");
            Actions.Add(SaveAction);
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            AddRowCommand = new ViewAction("Add Row", execute: (a, o) => AddToListValues());

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Calls the service synchronously and rebuilds the whole tree. The collection is emptied
        /// first, so a failed call leaves no lists and only shows the failure information.
        /// </summary>
        public void LoadData()
        {
            ObservableUserDefinedList.Clear();
            var response = GetUserDefinedLists(new GetUserDefinedListsRequest());
            if (response.Success)
            {
                ObservableUserDefinedList.Clear();
                foreach (var information in response.UserDefinedLists)
                {
                    var parentModel = new UserDefinedList(this);
                    Mapper.Map(information, parentModel);
                    foreach (var valueInformation in information.UserDefinedListValues)
                    {
                        var childModel = new UserDefinedListValue(parentModel);
                        // OldDescription is recorded only for rows loaded with a non-empty
                        // description, and before ReportDescription is assigned, so the assignment
                        // below matches it and raises no warning.
                        if (!string.IsNullOrEmpty(valueInformation.ReportDescription))
                        {
                            childModel.OldDescription = valueInformation.ReportDescription;
                        }
                        childModel.Id = valueInformation.Id;
                        childModel.IsDisabled = valueInformation.IsDisabled;
                        childModel.ListId = valueInformation.ListId;
                        // ReportDescription is assigned before CodeValue. In the other order the
                        // CodeValue setter would copy the code into the still-empty description,
                        // which differs from OldDescription and would open the warning. For the
                        // first row of each list the parent's collection is still empty at this
                        // point, which also suppresses the warning.
                        childModel.ReportDescription = valueInformation.ReportDescription;
                        childModel.CodeValue = valueInformation.CodeValue;
                        childModel.LastUpdate = valueInformation.LastUpdate;
                        parentModel.ObservableUserDefinedValues.Add(childModel);
                    }
                    ObservableUserDefinedList.Add(parentModel);
                }
                // When at least one list loaded, the first one becomes selected, which also
                // selects its first row. When none loaded, the previous selection stays.
                if (ObservableUserDefinedList.Count > 0)
                {
                    SelectedUserDefinedList = ObservableUserDefinedList.Count > 0
                        ? ObservableUserDefinedList[0]
                        : new UserDefinedList(this);
                    return;
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }

        }

        /// <summary>
        /// Re-reads the permission through Helper.LoadRolePermission and re-evaluates all actions
        /// so Save reflects the result.
        /// </summary>
        public void LoadRolePermissions()
        {
            _canEditValues = Helper.LoadRolePermission(35);
            InvalidateAllActions();
        }

        /// <summary>
        /// Builds the request on a background worker from every list and every row, not only the
        /// selected list and including disabled rows. The response is handled on completion while
        /// the model shows the Saving status.
        /// </summary>
        public void SaveData()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new SaveUserDefinedListsRequest();
                foreach (var udlModel in ObservableUserDefinedList)
                {
                    var udlInfo = new UserDefinedListInformation();
                    Mapper.Map(udlModel, udlInfo);
                    foreach (var udlvModel in udlModel.ObservableUserDefinedValues)
                    {
                        var udlvInfo = new UserDefinedListValueInformation();
                        Mapper.Map(udlvModel, udlvInfo);
                        udlInfo.UserDefinedListValues.Add(udlvInfo);
                    }
                    request.UserDefinedLists.Add(udlInfo);
                }
                return SaveUserDefinedLists(request);
            }, response =>
            {
                // A save counts as successful only if the service reported no values as in use.
                if (response.Success && !response.UsedValues.Any())
                {
                    StatusMessageHelper.Show("Save Successful!");
                }
                else
                {
                    if (response.UsedValues.Any())
                    {
                        // Each used value becomes one line; for example, list "Colors" with code
                        // "R" gives "List - Colors Value - R". Aggregate throws on an empty
                        // sequence, which the Any check above rules out.
                        var errorMessage = response.UsedValues.Select(c => "List - " + c.ListName + " Value - " + c.CodeValue).ToList().Aggregate((a, z) => a + Environment.NewLine + z);
                        MessageBoxHelper.Show("The following list values have been used by the system and should be set to inactive but NOT deleted: " + Environment.NewLine + errorMessage);
                        // Reloads the lists from the service, which discards local edits so the
                        // screen shows the stored state again.
                        LoadData();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
            }, this, ModelStatus.Saving);

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The as-cast turns a null or differently typed result into null. In that case
        /// ServiceHelper.PopulateNullResponse supplies the response whose Success LoadData reads.
        /// </summary>
        private static GetUserDefinedListsResponse GetUserDefinedLists(GetUserDefinedListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedLists(request)) as GetUserDefinedListsResponse ??
                ServiceHelper.PopulateNullResponse<GetUserDefinedListsResponse>();

            return response;
        }

        /// <summary>
        /// Uses the same fallback as GetUserDefinedLists. SaveData's completion handler reads
        /// Success, UsedValues and FailureInformation from the result.
        /// </summary>
        private static SaveUserDefinedListsResponse SaveUserDefinedLists(SaveUserDefinedListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveUserDefinedLists(request)) as SaveUserDefinedListsResponse ??
                ServiceHelper.PopulateNullResponse<SaveUserDefinedListsResponse>();

            return response;
        }

        /// <summary>
        /// The new row gets a fresh Id and the selected list's Id as ListId, then becomes the
        /// selected row so it takes the edit and focus flags. It has no OldDescription, so editing
        /// its description never warns.
        /// </summary>
        private void AddToListValues()
        {
            var newValue = new UserDefinedListValue(SelectedUserDefinedList)
            {
                Id = Guid.NewGuid(),
                ListId = SelectedUserDefinedList.Id
            };
            SelectedUserDefinedList.ObservableUserDefinedValues.Add(newValue);
            SelectedUserDefinedValue = newValue;
        }

        private bool CanSave()
        {
            return _canEditValues;
        }

        private void RefreshObservableValues()
        {
            var currentItem = SelectedUserDefinedValue;
            for (var i = 0; i < SelectedUserDefinedList.ObservableUserDefinedValues.Count; i++)
            {
                var listvalue = SelectedUserDefinedList.ObservableUserDefinedValues[i];
                SelectedUserDefinedList.ObservableUserDefinedValues.RemoveAt(i);
                SelectedUserDefinedList.ObservableUserDefinedValues.Insert(i, listvalue);
            }
            if (currentItem != null && !currentItem.Equals(SelectedUserDefinedValue))
            {
                SelectedUserDefinedValue = currentItem;
            }
        }

        #endregion
    }
    /// <summary>
    /// One list in the editor. Parent links back to the editor so its rows can trigger SaveData.
    /// </summary>
    public class UserDefinedList : StandardViewModel
    {
        #region Properties

        public string CodeMast { get; set; }

        public override string Text1 { get { return this.CodeMast; } }

        public Guid Id { get; set; }

        /// <summary>
        /// Mapped from and back to the list information; a disabled list is collapsed.
        /// </summary>
        public bool IsDisabled { get; set; }

        public DateTime LastUpdate { get; set; }

        public Visibility IsVisible
        {
            get
            {
                return IsDisabled ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public ObservableCollection<UserDefinedListValue> ObservableUserDefinedValues { get; set; }

        #endregion

        #region Fields

        public EditUserDefinedListViewModel Parent;
        #endregion
        #region Constructors

        /// <summary>
        /// Defaults give a new, enabled, empty list with its own Id; LoadData then maps service
        /// data onto the instance.
        /// </summary>
        public UserDefinedList(EditUserDefinedListViewModel parent)
        {
            Parent = parent;
            Id = Guid.NewGuid();
            CodeMast = string.Empty;
            IsDisabled = false;
            LastUpdate = DateTime.Now;
            ObservableUserDefinedValues = new ObservableCollection<UserDefinedListValue>();
        }

        #endregion
    }
    /// <summary>
    /// One editable row. _parent is its owning list, used to check the row count, to remove the row
    /// and to reach the editor for saving.
    /// </summary>
    public class UserDefinedListValue : ViewModel
    {
        #region Fields

        private readonly UserDefinedList _parent;
        private string _codeValue;
        private string _reportDescription;
        #endregion
        #region Properties

        public string CodeValue
        {
            get { return _codeValue; }
            set
            {
                // When a non-empty code is set and the description is still empty, the code is
                // copied into the description; for example, a new row typed as "R" gets report
                // description "R". A later code change does not overwrite a description that is
                // already set.
                _codeValue = value;
                if (!string.IsNullOrEmpty(_codeValue) && string.IsNullOrEmpty(ReportDescription))
                {
                    ReportDescription = _codeValue;
                    NotifyChanged("ReportDescription");
                }
            }
        }

        public Guid Id { get; set; }

        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is text edit enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is text edit enabled; otherwise, <c>false</c>.</value>
        public bool IsTextEditEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is value text box focused.
        /// </summary>
        /// <value><c>true</c> if this instance is value text box focused; otherwise, <c>false</c>.</value>
        public bool IsValueTextBoxFocused { get; set; }

        public DateTime LastUpdate { get; set; }

        public Guid ListId { get; set; }

        public ViewAction RemoveRowCommand { get; set; }

        public string ReportDescription
        {
            get { return _reportDescription; }
            set
            {
                _reportDescription = value;
                // No warning is raised for rows without a loaded description, or while the owning
                // list is still empty, as during LoadData for the first row of each list.
                if (string.IsNullOrEmpty(OldDescription)) return;
                if (_parent.ObservableUserDefinedValues.Count == 0) return;
                if (_reportDescription != OldDescription)
                {
                    // Ok keeps the new text, and Ok & Save keeps it and saves all lists through
                    // the editor. Cancel writes OldDescription straight to the field and notifies,
                    // bypassing this setter so no second warning appears; for example, a loaded
                    // "Red" edited to "Crimson" prompts, and Cancel restores "Red".
                    var viewActions = new List<IViewAction>
                    {
                        new MessageBoxViewAction("Ok", execute: delegate { }),
                        new MessageBoxViewAction("Ok & Save", execute: delegate { _parent.Parent.SaveData(); }),
                        new MessageBoxViewAction("Cancel", execute: delegate
                        {
                            _reportDescription = OldDescription;
                            NotifyChanged("ReportDescription");
                        })
                    };
                    MessageBoxHelper.Show("Warning: Changing this Report Description from " + OldDescription +
                                          " to " + _reportDescription + " will change values on all previous transactional reports as well. Change value?",
                        "Warning: Reporting Changes!", actions: viewActions, icon: MessageBoxImages.Warning);
                }
            }
        }
        #endregion

        /// <summary>
        /// Description as loaded from the service and the comparison base for the warning. It stays
        /// null for rows created locally.
        /// </summary>
        public string OldDescription;
        #region Constructors

        /// <summary>
        /// CodeValue is set before ReportDescription while both are empty, so neither setter copies
        /// or warns. ListId stays Guid.Empty until a caller assigns it.
        /// </summary>
        public UserDefinedListValue(UserDefinedList parent)
        {
            _parent = parent;
            Id = Guid.NewGuid();
            ListId = Guid.Empty;
            CodeValue = string.Empty;
            ReportDescription = string.Empty;
            IsDisabled = false;
            LastUpdate = DateTime.Now;
            RemoveRowCommand = new ViewAction("Add Row", execute: (a, o) => RemoveRow());
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Asks the service on a background worker whether this row's Id may be deleted from the
        /// UserDefinedListValue table. The row leaves its list only when the response is both
        /// successful and valid; otherwise the failure information is shown and the row stays.
        /// </summary>
        public void RemoveRow()
        {
            AsyncWorker.Execute(() => UserDefinedListValueAbleToDelete(new IsForeignKeyAbleToBeDeletedRequest { Id = Id, TableName = "UserDefinedListValue" }),
                response =>
                {
                    if (!response.Success || !response.IsValid)
                    {
                        MessageBoxHelper.ShowInformation(response.FailureInformation, "User Defined List Value Removal Failed");
                        return;
                    }
                    _parent.ObservableUserDefinedValues.Remove(this);
                });
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Uses the same null-response fallback as the editor's service calls.
        /// </summary>
        private static IsForeignKeyAbleToBeDeletedResponse UserDefinedListValueAbleToDelete(IsForeignKeyAbleToBeDeletedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.IsForeignKeyAbleToBeDeleted(request)) as IsForeignKeyAbleToBeDeletedResponse ??
                ServiceHelper.PopulateNullResponse<IsForeignKeyAbleToBeDeletedResponse>();
            return response;
        }
        #endregion
    }
}
