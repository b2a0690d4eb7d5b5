/*
 * Lets a user assign menu items to positions by moving them between an available list and an
 * assigned list, and saves the resulting links. On construction the view model creates its
 * collections, starts three service fetches (positions, menu items and existing links), and
 * registers Save, Close and the add-all and remove-all commands. Choosing a position splits the
 * shared menu buttons into the two lists by looking up the links for that position. Adding a
 * button to either list fires a collection handler that takes it out of the other list and adds or
 * removes the matching link. Removed links are recorded for the save request.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    #region Using Directives

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    #endregion

    /// <summary>
    /// Holds the link list for every position at once; the two observable lists show only the
    /// selected position's share of it.
    /// </summary>
    public class UserMenuPositionXLinkViewModel : StandardViewModel
    {
        #region Constructors

        public UserMenuPositionXLinkViewModel()
        {
            // Initialize must run first: the fetch callbacks started by LoadData add to
            // UserMenuItems and Positions, and the collection handlers must be attached before any
            // item is moved.
            Initialize();
            LoadData();
            LoadActions();
        }

        #endregion Constructors

        #region Properties

        public ViewAction AddAllCmd { get; private set; }

        public ObservableCollection<UserMenuButton> AssignedUserMenuItems { get; private set; }

        public ObservableCollection<UserMenuButton> AvailableUserMenuItems { get; private set; }

        public ObservableCollection<PositionButton> Positions { get; private set; }

        public ViewAction RemoveAllCmd { get; private set; }

        /// <summary>
        /// Setting this, even to the position already selected, rebuilds both display lists from
        /// the link list; assigning null leaves them empty.
        /// </summary>
        public PositionButton SelectedPosition
        {
            get
            {
                return _selectedPosition;
            }
            set
            {
                _selectedPosition = value;
                SelectedPositionChanged();
            }
        }

        public UserMenuButton SelectedUserMenuItem { get; set; }

        /// <summary>
        /// Links for all positions; additions and removals stay in memory until Save sends the
        /// list.
        /// </summary>
        public List<UserMenuItemPositionXLinkInformation> UserMenuItemPositionXLinks { get; private set; }

        /// <summary>
        /// The buttons here are the same objects placed in the two display lists, so IsInPosition
        /// set through one list is seen through the others.
        /// </summary>
        public List<UserMenuButton> UserMenuItems { get; private set; }

        #endregion Properties

        #region Methods

        public void GetPositions()
        {
            AsyncWorker.Execute(
                () =>
                {
                    return GetPositions(new GetShortcutPositionsRequest());
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Positions are sorted by name and handed to ConvertEnumerableToObservable
                        // with Positions as the target; nothing changes when Success is false.
                        response.Positions.OrderBy(p => p.Name).ToList().ConvertEnumerableToObservable(Positions);
                        NotifyChanged("Positions");
                    }
                });
        }

        public void GetUserMenuItemAndPositionXLink()
        {
            AsyncWorker.Execute(
                () =>
                {
                    return GetUserMenuItemPositionXLinkList(new GetUserMenuItemPositionXLinkListRequest());
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Replaces the whole list reference with the server's list instead of
                        // merging into it.
                        UserMenuItemPositionXLinks = response.UserMenuPositionXLinkItems;
                    }
                });
        }

        public void GetUserMenuItems()
        {
            AsyncWorker.Execute(
                () =>
                {
                    return GetUserMenuListForSecurityAssignments(new GetUserMenuItemsQuickInformationRequest());
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Appends buttons in name order without clearing UserMenuItems first; it
                        // is a plain List, so the NotifyChanged below is the only change notice
                        // bindings get.
                        foreach (UserMenuQuickInformation info in response.UserMenuItems.OrderBy(u => u.Name))
                        {
                            var b = new UserMenuButton();
                            Mapper.Map(info, b);
                            UserMenuItems.Add(b);
                        }

                        NotifyChanged("UserMenuItems");
                    }
                });
        }

        public void Initialize()
        {
            Positions = new ObservableCollection<PositionButton>();
            UserMenuItemPositionXLinks = new List<UserMenuItemPositionXLinkInformation>();
            UserMenuItems = new List<UserMenuButton>();
            AvailableUserMenuItems = new ObservableCollection<UserMenuButton>();
            AssignedUserMenuItems = new ObservableCollection<UserMenuButton>();
            // These two handlers carry all assignment logic: any Add to one list moves the item
            // out of the other and updates the link list.
            AvailableUserMenuItems.CollectionChanged += AvailableUserMenuItems_CollectionChanged;
            AssignedUserMenuItems.CollectionChanged += AssignedUserMenuItems_CollectionChanged;
        }

        /// <summary>
        /// Rebuilds both lists for the new position. Clear raises a reset with no NewItems, so it
        /// skips the handlers. Each later Add does run them, but the link list is already in
        /// agreement, so no link is added or removed. With no position selected, both lists stay
        /// empty.
        /// </summary>
        public void SelectedPositionChanged()
        {
            AssignedUserMenuItems.Clear();
            AvailableUserMenuItems.Clear();
            if (SelectedPosition == null) return;

            foreach (UserMenuButton b in UserMenuItems)
            {
                if (UserMenuItemPositionXLinks.FirstOrDefault(x => x.PositionId == SelectedPosition.Id && x.UserMenuItemId == b.Id) != null)
                {
                    b.IsInPosition = true;
                    AssignedUserMenuItems.Add(b);
                }
                else
                {
                    b.IsInPosition = false;
                    AvailableUserMenuItems.Add(b);
                }
            }

            NotifyChanged("AvailableUserMenuItems");
            NotifyChanged("AssignedUserMenuItems");
        }

        #endregion Methods

        #region Non Public Methods

        /// <summary>
        /// Each service wrapper uses an as-cast, so a null result and a result of another type both
        /// fall back to PopulateNullResponse instead of handing null to the callback.
        /// </summary>
        private static GetShortcutPositionsResponse GetPositions(GetShortcutPositionsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPositions(request)) as GetShortcutPositionsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetShortcutPositionsResponse>();
            }

            return response;
        }

        private static GetUserMenuItemPositionXLinkListResponse GetUserMenuItemPositionXLinkList(GetUserMenuItemPositionXLinkListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserMenuItemPositionXLinkList(request)) as GetUserMenuItemPositionXLinkListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserMenuItemPositionXLinkListResponse>();
            }

            return response;
        }

        private static GetUserMenuItemsQuickInformationResponse GetUserMenuListForSecurityAssignments(GetUserMenuItemsQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserMenuListForSecurityAssignments(request)) as GetUserMenuItemsQuickInformationResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserMenuItemsQuickInformationResponse>();
            }

            return response;
        }

        private static SaveUserMenuItemPositionXLinkListResponse SaveUserMenuItemPositionXLinkList(SaveUserMenuItemPositionXLinkListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveUserMenuItemPositionXLinkList(request)) as SaveUserMenuItemPositionXLinkListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveUserMenuItemPositionXLinkListResponse>();
            }

            return response;
        }

        private void AddAllCommand()
        {
            // ToList takes a snapshot because each Add into AssignedUserMenuItems triggers a
            // Remove from AvailableUserMenuItems; enumerating the live collection while it shrinks
            // would throw.
            foreach (UserMenuButton b in AvailableUserMenuItems.ToList())
            {
                AssignedUserMenuItems.Add(b);
            }
        }

        private void AssignedUserMenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only additions act here; a removal, such as the one the other handler makes, has no
            // NewItems and only raises the notification.
            if (e.NewItems != null)
            {
                foreach (UserMenuButton b in e.NewItems)
                {
                    AssignUserMenuItem(b);
                }
            }
            // An empty property name tells WPF bindings that every property of the view model may
            // have changed.
            NotifyChanged("");
        }

        /// <summary>
        /// Requires SelectedPosition to be set, since the link lookup reads its Id.
        /// </summary>
        private void AssignUserMenuItem(UserMenuButton item)
        {
            item.IsInPosition = true;

            // This removal fires the other list's handler, but as a removal it only reaches the
            // notification step, so the two handlers do not call each other in a loop.
            AvailableUserMenuItems.Remove(item);

            // The existence check keeps one link per position and item pair; for example, if a
            // link for position 2 and item 5 already exists, adding item 5 while position 2 is
            // selected adds no second link.
            if (UserMenuItemPositionXLinks.FirstOrDefault(x => x.PositionId == SelectedPosition.Id && x.UserMenuItemId == item.Id) == null)
            {
                UserMenuItemPositionXLinks.Add(new UserMenuItemPositionXLinkInformation
                {
                    Id = Guid.NewGuid(),
                    PositionId = SelectedPosition.Id,
                    UserMenuItemId = item.Id
                });
            }
        }

        private void AvailableUserMenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserMenuButton b in e.NewItems)
                {
                    UnAssignUserMenuItem(b);
                }
            }
            NotifyChanged("");
        }

        /// <summary>
        /// Save and Close go into Actions, while the two bulk commands are exposed as properties
        /// instead of being added to Actions.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction("Save", false, (a, o) => Save()) { BeginGroup = false, Icon = "CODE.Framework-Icon-Save", IsCancelButton = false, IsDefaultButton = false, IsDisabled = false, IsHidden = false, Priority = 10000, Shortcut = Key.None, ShortcutKeyCharacter = ' ', Significance = ViewActionSignificance.Normal, Tooltip = "", Description = "" });
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            AddAllCmd = new ViewAction("", false, (sender, args) => AddAllCommand());
            RemoveAllCmd = new ViewAction("", false, (sender, args) => RemoveAllCommand());
        }

        /// <summary>
        /// Each fetch applies its result in its own completion callback; SelectedPositionChanged
        /// uses whatever UserMenuItems and the link list hold when a position is chosen.
        /// </summary>
        private void LoadData()
        {
            GetPositions();
            GetUserMenuItems();
            GetUserMenuItemAndPositionXLink();
        }

        private void RemoveAllCommand()
        {
            // Snapshot for the same reason as in AddAllCommand: each Add into
            // AvailableUserMenuItems removes the button from AssignedUserMenuItems.
            foreach (UserMenuButton b in AssignedUserMenuItems.ToList())
            {
                AvailableUserMenuItems.Add(b);
            }
        }

        /// <summary>
        /// Sends the whole link list, covering every position and not just the selected one, and the
        /// links removed from it. The response is ignored, and isBusy marks the view busy while the
        /// call runs.
        /// </summary>
        private void Save()
        {
            AsyncWorker.Execute(
                () =>
                {
                    return SaveUserMenuItemPositionXLinkList(new SaveUserMenuItemPositionXLinkListRequest { UserMenuPositionXLinkItems = UserMenuItemPositionXLinks, DeletedXLinkItems = _deletedUserMenuItemPositionXLinks });
                },
                response =>
                { }, isBusy: this);
        }

        /// <summary>
        /// Requires SelectedPosition to be set; only the link for the selected position is removed,
        /// so links for the same item under other positions remain.
        /// </summary>
        private void UnAssignUserMenuItem(UserMenuButton item)
        {
            item.IsInPosition = false;

            AssignedUserMenuItems.Remove(item);

            var info = UserMenuItemPositionXLinks.FirstOrDefault(x => x.PositionId == SelectedPosition.Id && x.UserMenuItemId == item.Id);

            if (info != null)
            {
                UserMenuItemPositionXLinks.Remove(info);
                // The removed link is queued so that Save sends it in DeletedXLinkItems.
                _deletedUserMenuItemPositionXLinks.Add(info);
            }
        }

        #endregion Non Public Methods

        private PositionButton _selectedPosition;

        /// <summary>
        /// Collects links removed by UnAssignUserMenuItem for the save request.
        /// </summary>
        private readonly List<UserMenuItemPositionXLinkInformation> _deletedUserMenuItemPositionXLinks = new List<UserMenuItemPositionXLinkInformation>();
    }
}
