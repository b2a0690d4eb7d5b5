/*
 * Backs a user-menu list view. It loads the current user's menu items from the back-office service
 * through AsyncWorker and maps them into display view models held in UserMenuItems. A sorted,
 * optionally filtered copy of them goes into ObsUserMenuItems for the view. Loading, running an
 * item, editing its position, and changing the sort or filter all end in SortUserMenuItems, which
 * rebuilds ObsUserMenuItems from UserMenuItems. Running an item opens its view through the
 * controller, raises its access date and count, and saves them back through the service. The
 * chosen sort lives in SortCriteria, which is set from the selected sort option; construction
 * selects the first option.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    public class UserMenuViewModel: ViewModel
    {
        #region Static Fields

        /// <summary>
        /// Returned unchanged by UserMenuSearchToolTip.
        /// </summary>
        private const string USER_MENU_SEARCH_TOOL_TIP = "Search for User Menu Items";

        #endregion

        #region Fields

        private string _filterOn;
        private bool _loadUserMenuIsEnabled;
        private bool _runSelectedUserMenuItemIsEnabled;
        private EnumInformation _selectedSortOptionUserMenus;
        private DisplayQuickUserMenuItemDataViewModel _selectedUserMenuItem;
        private bool _showProgress;
        private SortMenuItemsOptions _sortCriteria;
        private string _userMenuItemDescription;

        #endregion

        #region Constructors

        public UserMenuViewModel()
        {
            UserMenuItemId = Guid.Empty;

            UserMenuItems = new List<DisplayQuickUserMenuItemDataViewModel>();

            ObsUserMenuItems = new ObservableCollection<DisplayQuickUserMenuItemDataViewModel>();

            // Starts with a new item rather than null, so the Edit action's can-execute check
            // passes from the start. The setter enables Run only if that item's UserMenuItemId
            // differs from Guid.Empty.
            SelectedUserMenuItem = new DisplayQuickUserMenuItemDataViewModel();

            // The lists above and this collection must exist before LoadSortOptions runs, because
            // selecting the first option there sorts straight away. FilterOn is still null at that
            // moment, which the sort treats like an empty filter.
            SortOptionsUserMenusCollection = new ObservableCollection<EnumInformation>();
            LoadSortOptions();

            // The can-execute delegate reads RunSelectedUserMenuItemIsEnabled, whose setter
            // re-queries this command, so the button follows the selection.
            SelectUserMenuItemCmd = new ViewAction("Run User Menu Item", false, (a,o)=>RunSelectedUserMenuItem(), 
              (a, o) => RunSelectedUserMenuItemIsEnabled, iconName: "CODE.Framework-Icon-Page2");

            // Each sort action sorts once with its option but leaves SortCriteria and the selected
            // sort option alone. A later re-sort after a run, edit, load or filter goes back to
            // SortCriteria.
            SortByDefault = new ViewAction("Default Sort", false, (a, o) => SortUserMenuItems(SortMenuItemsOptions.Default));
            SortByAccessDate = new ViewAction("Most recent use", false, (a, o) => SortUserMenuItems(SortMenuItemsOptions.LastAccessDate));
            SortByAccessCount = new ViewAction("Used most often", false, (a, o) => SortUserMenuItems(SortMenuItemsOptions.AccessCount));

            FilterOn = string.Empty;
            // Applying the filter is just a re-sort with the current SortCriteria, because
            // SortUserMenuItems reads FilterOn when it fills ObsUserMenuItems.
            SetFilterCmd = new ViewAction("Set Filter", false, (a, o) => SortUserMenuItems(SortCriteria));
            ClearFilterCmd = new ViewAction("Clear Filter", false, (a, o) => ClearFilter());

            // The sort and filter commands are not added to Actions; they are exposed through
            // their own properties instead.
            Actions.Add(SelectUserMenuItemCmd);
            // Edit's can-execute checks only for null, unlike Run, which also needs a non-empty
            // UserMenuItemId.
            Actions.Add(new ViewAction("Edit Menu Item", false, (a, o) => CallEditUserMenuItem(), (a,o)=>SelectedUserMenuItem!=null, iconName:"CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction("Lock", true, (a, o) => LockScreen(), iconName: "CODE.Framework-Icon-Permissions"));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        #endregion

        #region Actions

        public ViewAction SelectUserMenuItemCmd { get; set; }
        public ViewAction SetFilterCmd { get; set; }
        public ViewAction ClearFilterCmd { get; set; }

        // The different possible sorting options
        public ViewAction SortByDefault { get; set; }
        public ViewAction SortByAccessDate { get; set; }
        public ViewAction SortByAccessCount { get; set; }

        /// <summary>
        /// SortUserMenuItems sorts ascending only for Default; the other members sort descending,
        /// so the most recent or most used items come first.
        /// </summary>
        public enum SortMenuItemsOptions
        {
            //First in the list will be the default
            Default,
            LastAccessDate,
            AccessCount
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null or empty means no filter. Any other value is matched case-insensitively as a
        /// substring of each Caption when the list is rebuilt. Setting it does not re-sort by
        /// itself; SetFilterCmd or ClearFilterCmd must run.
        /// </summary>
        public string FilterOn
        {
            get { return _filterOn; }
            set
            {
                _filterOn = value;
                NotifyChanged("FilterOn");
            }
        }

        public Guid UserMenuItemId { get; set; }

        public string UserMenuSearchToolTip
        {
            get { return USER_MENU_SEARCH_TOOL_TIP; }
        }

        public string UserMenuItemDescription
        {
            get { return _userMenuItemDescription; }
            set
            {
                _userMenuItemDescription = value;
                NotifyChanged("UserMenuItemDescription");
            }
        }

        public bool LoadUserMenuIsEnabled
        {
            get { return _loadUserMenuIsEnabled; }
            set
            {
                _loadUserMenuIsEnabled = value;
                NotifyChanged("LoadUserMenuIsEnabled");
            }
        }

        public bool RunSelectedUserMenuItemIsEnabled
        {
            get { return _runSelectedUserMenuItemIsEnabled; }
            set
            {
                // Returning early on an unchanged value means the command's can-execute is
                // re-queried only on a real change. The null check covers the constructor, where
                // the selection is set before SelectUserMenuItemCmd is created.
                if (value == _runSelectedUserMenuItemIsEnabled) return;
                _runSelectedUserMenuItemIsEnabled = value;
                if (SelectUserMenuItemCmd!=null) SelectUserMenuItemCmd.InvalidateCanExecute();
                NotifyChanged("RunSelectedUserMenuItemIsEnabled");
            }
        }

        /// <summary>
        /// The full, unfiltered set of loaded items; SortUserMenuItems rebuilds ObsUserMenuItems
        /// from it.
        /// </summary>
        public List<DisplayQuickUserMenuItemDataViewModel> UserMenuItems { get; set; }

        /// <summary>
        /// What the view lists: the sorted and filtered subset of UserMenuItems. SortUserMenuItems
        /// clears and refills this same instance, so changes reach the view through collection
        /// notifications.
        /// </summary>
        public ObservableCollection<DisplayQuickUserMenuItemDataViewModel> ObsUserMenuItems { get; set; }

        public DisplayQuickUserMenuItemDataViewModel SelectedUserMenuItem
        {
            get { return _selectedUserMenuItem; }
            set
            {
                _selectedUserMenuItem = value;
                NotifyChanged("SelectedUserMenuItem");
                // The null test short-circuits before the id is read, so clearing the selection
                // disables Run without an error.
                RunSelectedUserMenuItemIsEnabled = value != null && _selectedUserMenuItem.UserMenuItemId != Guid.Empty;
            }
        }

        public ObservableCollection<EnumInformation> SortOptionsUserMenusCollection { get; set; }

        public EnumInformation SelectedSortOptionUserMenus
        {
            get { return _selectedSortOptionUserMenus; }
            set
            {
                _selectedSortOptionUserMenus = value;
                // Copies the option's EnumValue into SortCriteria and re-sorts at once. The chosen
                // option then also governs the re-sorts that follow loads, runs and edits.
                SortCriteria = (SortMenuItemsOptions) value.EnumValue;
                SortUserMenuItems(SortCriteria);
                NotifyChanged("SelectedSortOptionUserMenus");
            }
        }

        /// <summary>
        /// Derived from ShowProgress, whose setter raises the change for this property as well.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                if (ShowProgress) return Visibility.Visible;
  
                return Visibility.Collapsed;
            }
        }

        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public SortMenuItemsOptions SortCriteria
        {
            get { return _sortCriteria; }
            set
            {
                _sortCriteria = value;
                NotifyChanged("SortCriteria");
            }
        }
        #endregion

        #region Methods

        private void LoadSortOptions()
        {
            //First entry in the list will be the default sort 
            foreach (var enumInfo in EnumHelper.GetEnumInformation<SortMenuItemsOptions>())
            {
                SortOptionsUserMenusCollection.Add(enumInfo);
            }

            // Selecting index 0 goes through the SelectedSortOptionUserMenus setter, so
            // SortCriteria becomes that member and a sort runs on the still-empty list. With no
            // options, SortCriteria keeps its default value, Default.
            if (SortOptionsUserMenusCollection.Count > 0)
            {
                SelectedSortOptionUserMenus = SortOptionsUserMenusCollection[0];
            }
        }

        /// <summary>
        ///     Called when the user requests to run the selected User Menu Item
        /// </summary>
        public void RunSelectedUserMenuItem()
        {
            
            if (SelectedUserMenuItem == null) return;

            var errorMessage = string.Empty;

            try
            {
                // If the result is not a ViewResult, no ViewClosed handler is attached and an
                // error text is prepared. The access data below is still updated, saved and
                // re-sorted.
                var actionResult = Controller.Action(SelectedUserMenuItem.ControllerName, SelectedUserMenuItem.ViewName).Result as ViewResult;

                if (actionResult != null)
                    actionResult.ViewClosed += (s, e) =>
                    {
                        CleanUp();
                    };
                else
                    errorMessage = string.Concat("Execute View: ", SelectedUserMenuItem.ViewName, " in Controller: ", SelectedUserMenuItem.ControllerName);

                // The new time and count are written to the item before saving, so both the saved
                // record and the next LastAccessDate or AccessCount sort see this run. For
                // example, an item used 4 times is saved with AccessCount 5.
                SelectedUserMenuItem.LastAccess = DateTime.Now;
                SelectedUserMenuItem.AccessCount++;
                // With no argument this saves SelectedUserMenuItem through AsyncWorker. A failed
                // save only shows an error; the in-memory values are kept.
                SaveUserMenuAccessData();

                SortUserMenuItems(SortCriteria);
            }
            catch (Exception ex)
            {
                // An exception anywhere in the try block lands here, and its text replaces any
                // message prepared for a non-ViewResult outcome.
                var errMsgBldr = new StringBuilder("Execute View: ");
                errMsgBldr.Append(SelectedUserMenuItem.ViewName);
                errMsgBldr.Append(" in Controller: ");
                errMsgBldr.AppendLine(SelectedUserMenuItem.ControllerName);
                errMsgBldr.AppendLine(string.Empty);
                errMsgBldr.Append("Exception thrown: ");
                errMsgBldr.Append(ex.Message);

                errorMessage = errMsgBldr.ToString();
            }

            // One message box shows either the non-ViewResult text or the exception text; nothing
            // is shown when errorMessage stays empty.
            if (errorMessage != string.Empty)
                MessageBox.Show(errorMessage);

        }

        private void CleanUp()
        {
        }

        /// <summary>
        ///     A private method that gets a collection of User Menu items from the service.
        /// </summary>
        /// <returns>
        ///     A FenlaRa.Service.Contracts.BackOffice.GetUserMenuItemsQuickInformationResponse
        ///     If an error occurs, the "Success" property will be false and the "FailureInformation"
        ///     property will be populated.
        /// </returns>
        private static GetUserMenuItemsQuickInformationResponse GetUserMenuList(GetUserMenuItemsQuickInformationRequest request)
        {
            // A null result, or one of another type turned into null by the as cast, is replaced
            // by PopulateNullResponse, so callers can test Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserMenuList(request)) as GetUserMenuItemsQuickInformationResponse;

            //Check Response
            return response ?? ServiceHelper.PopulateNullResponse<GetUserMenuItemsQuickInformationResponse>();
        }

        /// <summary>
        /// Loads data after the User Menu form opens.
        /// </summary>
        public void LoadData()
        {
            // UserMenuItems empties at once, but ObsUserMenuItems keeps the old list until a
            // successful, non-empty response is sorted into it.
            UserMenuItems.Clear();

            ShowProgress = true;

            // The first delegate makes the service call; the second receives its response and
            // hides the progress indicator after either branch.
            AsyncWorker.Execute
                        (
                        () => GetUserMenuList(new GetUserMenuItemsQuickInformationRequest()),
                        response =>
                        {
                            if (response.Success)
                            {
                                // The item named ticketwriteoff, compared in lower case, is
                                // dropped before mapping when YardOptions.AllowWriteOff is false,
                                // so it never reaches UserMenuItems. Only the first match is
                                // removed.
                                var ticketWriteOff = response.UserMenuItems.FirstOrDefault(itm => itm.Name.ToLowerInvariant() == "ticketwriteoff");
                                if (ticketWriteOff != null && !YardOptions.AllowWriteOff)
                                    response.UserMenuItems.Remove(ticketWriteOff);

                                foreach (var item in response.UserMenuItems)
                                {
                                    var umItem = new DisplayQuickUserMenuItemDataViewModel();

                                    // Each response item is copied into its own new display view
                                    // model, giving one UserMenuItems entry per item.
                                    Mapper.Map(item, umItem);

                                    UserMenuItems.Add(umItem);
                                }

                                // An empty result shows a notification and skips the sort, so
                                // ObsUserMenuItems is not cleared.
                                if (UserMenuItems.Count == 0)
                                    Controller.Notification("You do not have permission to see any User Menu items");
                                else
                                    SortUserMenuItems(SortCriteria);
                            }
                            else
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            }

                            ShowProgress = false;
                        }, this
                        );
        }

        /// <summary>
        /// A private method that updates the last access date and count in the DataStore
        /// </summary>
        /// <returns>
        ///     A FenlaRa.Service.Contracts.BackOffice.SaveUserMenuItemAndUserXLinkResponse
        ///     If an error occurs, the "Success" property will be false and the "FailureInformation"
        ///     property will be populated.
        /// </returns>
        private static SaveUserMenuItemAndUserXLinkResponse SaveUserMenuItemAndUserXLink(SaveUserMenuItemAndUserXLinkRequest request)
        {
            // Same null-or-wrong-type handling as GetUserMenuList.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveUserMenuItemAndUserXLink(request)) as SaveUserMenuItemAndUserXLinkResponse;

            //Check Response
            return response ?? ServiceHelper.PopulateNullResponse<SaveUserMenuItemAndUserXLinkResponse>();
        }

        /// <summary>
        /// Saves the last access data
        /// </summary>
        /// <param name="selectedUserMenuItem">The UserMenu item to be saved</param>
        private void SaveUserMenuAccessData(DisplayQuickUserMenuItemDataViewModel selectedUserMenuItem = null)
        {
            // A null argument falls back to the selection; the edit flow passes other items whose
            // positions it has shifted.
            if (selectedUserMenuItem == null) selectedUserMenuItem = SelectedUserMenuItem;

            // The request is built inside the delegate, so all six values are read from the item
            // when the worker runs it, not when this method is called.
            AsyncWorker.Execute
                        (
                        () => SaveUserMenuItemAndUserXLink
                            (new SaveUserMenuItemAndUserXLinkRequest
                            {
                                UserMenuItemAndUserXLink = new UserMenuItemAndUserXLinkInformation
                                {
                                    Id = selectedUserMenuItem.UserMenuItemAndUserXLinkId,
                                    UserMenuItemId = selectedUserMenuItem.UserMenuItemId,
                                    UserId = selectedUserMenuItem.UserId,
                                    LastAccess = selectedUserMenuItem.LastAccess,
                                    AccessCount = selectedUserMenuItem.AccessCount,
                                    PositionInList = selectedUserMenuItem.PositionInList
                                }
                            }),
                        response =>
                        {
                            // Only failures are reported; nothing from a successful response is
                            // used.
                            if (!response.Success)
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                        }
                        );
        }

        /// <summary>
        /// Calls the edit user menu item view
        /// </summary>
        private void CallEditUserMenuItem()
        {
            if (SelectedUserMenuItem == null) return;

            // Captured before the edit view opens, so the close handler can tell whether
            // PositionInList changed.
            int originalPosition = SelectedUserMenuItem.PositionInList;
            ViewResultEventSinks sinks = new ViewResultEventSinks()
            {
                ViewClosed = (s, e) =>
                {
                    // Reads SelectedUserMenuItem when the view closes. Nothing is saved or
                    // re-sorted if the position is unchanged.
                    if (SelectedUserMenuItem.PositionInList != originalPosition)
                    {
                        SaveUserMenuAccessData();
                        // The new position is read once, before the loop, so the shifting below
                        // uses fixed boundaries. For example, if the edited item moves from 5 to 3,
                        // the items at 3 and 4 become 4 and 5, while the item at 999 stays at 999.
                        int workingPosition = SelectedUserMenuItem.PositionInList;
                        // step moves the other items toward the old position: +1 when the edited
                        // item moved to a smaller number, -1 when it moved to a larger one. For
                        // example, moving from 2 to 4 shifts the items at 3 and 4 to 2 and 3.
                        int step = workingPosition < originalPosition ? 1 : -1;
                        int low = Math.Min(workingPosition, originalPosition);
                        int high = Math.Max(workingPosition, originalPosition);
                        // Every other entry between the old and new positions moves by one toward
                        // the old position and is saved one at a time. Entries at 999 or above are
                        // left in place, so they stay at the end of the list in the Default sort.
                        foreach (var userMenuItem in UserMenuItems.Where(x => x != SelectedUserMenuItem
                                                                              && x.PositionInList >= low
                                                                              && x.PositionInList <= high
                                                                              && x.PositionInList < 999))
                        {
                            userMenuItem.PositionInList += step;
                            SaveUserMenuAccessData(userMenuItem);
                        }

                        // Re-sorts with SortCriteria, so under Default the list shows the new
                        // positions.
                        SortUserMenuItems(SortCriteria);
                    }
                }
            };

            Controller.Action("UserMenu", "EditUserMenuItem", new ViewModelParameter<DisplayQuickUserMenuItemDataViewModel>(SelectedUserMenuItem), sinks);
        }

        /// <summary>
        /// Locks the user menu form
        /// </summary>
        private void LockScreen()
        {
            // Passes LockScreenDetails a state naming UserMenu and List, then closes this view
            // through the controller.
            LockScreenDetails.Lock(new UserStateDataViewModel{ViewName = "UserMenu", ViewModelName="List" });
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Clears the filter and resets the list
        /// </summary>
        private void ClearFilter()
        {
            FilterOn = string.Empty;
            NotifyChanged("FilterOn");
            // With FilterOn empty, the re-sort brings back every item in UserMenuItems, in
            // SortCriteria order.
            SortUserMenuItems(SortCriteria);
        }

        /// <summary>
        /// Sorts the user menu list based on the sortOption
        /// </summary>
        /// <param name="sort">The sort option to sort on</param>
        private void SortUserMenuItems(SortMenuItemsOptions sort)
        {
            // The key is typed as object, so one delegate type can return keys of different types;
            // each branch picks what the orderby compares.
            Func<DisplayQuickUserMenuItemDataViewModel, object> sortCriterion;

            switch (sort)
            {
                case SortMenuItemsOptions.LastAccessDate:
                    sortCriterion = userMenusDataViewModel => userMenusDataViewModel.LastAccess;
                    break;
                case SortMenuItemsOptions.AccessCount:
                    sortCriterion = userMenusDataViewModel => userMenusDataViewModel.AccessCount;
                    break;
                default: //Default
                    sortCriterion = userMenusDataViewModel => userMenusDataViewModel.PositionInList;
                    break;
            }

            List<DisplayQuickUserMenuItemDataViewModel> orderedList;

            // Default sorts ascending by position; the other options sort descending, so the
            // newest date or highest count comes first. Caption breaks ties in ascending order in
            // both cases; for example, two items with AccessCount 7 are listed alphabetically.
            if (sort == SortMenuItemsOptions.Default)
            {
                orderedList = (from x in UserMenuItems
                               orderby sortCriterion(x) ascending, x.Caption
                               select x).ToList();
            }
            else
            {
                orderedList = (from x in UserMenuItems
                               orderby sortCriterion(x) descending, x.Caption
                               select x).ToList();
            }

            // Cleared before filtering, so a filter that matches nothing leaves the view empty and
            // shows a notification.
            ObsUserMenuItems.Clear();

            if (!string.IsNullOrEmpty(FilterOn))
            {
                // Both sides are upper-cased with the invariant culture, so a filter of rep
                // matches a caption Reports.
                foreach (var item in orderedList.Where(x => x.Caption.ToUpperInvariant().Contains(FilterOn.ToUpperInvariant())))
                {
                    ObsUserMenuItems.Add(item);
                }
                if (ObsUserMenuItems.Count == 0)
                {
                    Controller.Notification("No User Menu items match \n\r'" + FilterOn + "'");
                }
            }
            else
            {
                foreach (var item in orderedList)
                {
                    ObsUserMenuItems.Add(item);
                }
            }
        }

        #endregion
    }
}
