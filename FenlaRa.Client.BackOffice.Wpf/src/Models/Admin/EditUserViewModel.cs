/*
 * Builds the editing screen for one back-office user, along with the positions the user may hold
 * and the yards tied to each position. A constructor fills the user, yard and position lists from
 * the security and back-office services. The selected position and selected yard then drive the
 * command handlers, which edit each position's SelectedYards list and UserPositionContainsYard on
 * each yard. Save sends the user and every position, with its yard ids, back in one request and
 * closes the view if that request succeeds. Each service call falls back to a populated null
 * response, so callers only check Success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin {
    public class EditUserViewModel : ViewModel {
        #region Constructor

        /// <summary>
        /// Read by the can-execute delegate of the "Upload User Seal" action. That action stays
        /// available only while this is true.
        /// </summary>
        private bool _addImage;
        private ObservableCollection<PositionButton> _positions;
        private PositionButton _selectedPosition;
        private YardButton _selectedYard;
        private byte[] _userseal;
        private ObservableCollection<YardButton> _yards;

        /// <summary>
        /// Builds the screen for a new user. InitializeComponents has to run first, because
        /// LoadYards and LoadData add to the Yards and Positions collections that it creates.
        /// </summary>
        public EditUserViewModel() {
            InitializeComponents();
            LoadActions();
            LoadYards();
            LoadData();
        }

        private void LoadActions() {
            // Double-click and bulk commands exposed as properties for binding, separate from the
            // toolbar entries in Actions.
            SelectedPositionDoubleClickCmd = new ViewAction( execute: ( sender, args ) => SelectedPositionDoubleClickCommand( ) );
            SelectedYardDoubleClickCmd = new ViewAction( execute: ( sender, args ) => SelectedYardDoubleClickCommand( ) );
            RemoveAllPositionsCmd = new ViewAction( execute: ( sender, args ) => RemoveAllPositionsCommand( ) );
            AddAllYardsCmd = new ViewAction( execute: ( sender, args ) => AddAllYardsCommand( ) );
            RemoveAllYardsCmd = new ViewAction( execute: ( sender, args ) => RemoveAllYardsCommand( ) );

            // Its can-execute delegate reads AddImage, which is why the AddImage setter
            // invalidates all actions.
            Actions.Add(
                new ViewAction("Upload User Seal", false, (a, o) => SelectImage(), (a, o) => AddImage, "", "", "",
                    0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures"));
            Actions.Add(new ViewAction("Email", false, (a, o) => OpenEmail(), null, "", "", "", 0, false, false,
                ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Mail"));
            Actions.Add(new ViewAction("Save", false, (a, o) => Save(), null, "", "", "", 0, false, false,
                ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));
            // The Close action is the only one built with true as its second argument.
            Actions.Add(new ViewAction("Close", true, (a, o) => Controller.CloseViewForModel(this), null, "", "",
                "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// Builds the screen for an existing user. LoadData(id) maps into the User instance created
        /// by InitializeComponents, so that call must come after it.
        /// </summary>
        public EditUserViewModel(Guid id) {
            InitializeComponents();
            LoadActions();
            LoadYards();
            LoadData(id);
        }

        public string AssignedPositionsLabel => Helper.GetTextOptionsText(TextBindingName.EditUserAssignedPositions);

        public string AssignedYardsLabel => Helper.GetTextOptionsText(TextBindingName.EditUserAssignedYards);

        public ViewAction AddAllYardsCmd { get; set; }

        public bool AddImage {
            get { return _addImage; }
            // InvalidateAllActions makes the "Upload User Seal" button re-run its can-execute
            // check against the new value.
            set {
                _addImage = value;
                InvalidateAllActions();
                NotifyChanged(nameof(AddImage));
            }
        }

        public ObservableCollection<PositionButton> Positions {
            get { return _positions; }
            set {
                _positions = value;
                NotifyChanged(nameof(Positions));
            }
        }

        public ViewAction RemoveAllPositionsCmd { get; set; }

        public ViewAction RemoveAllYardsCmd { get; set; }

        public PositionButton SelectedPosition {
            get { return _selectedPosition; }
            set {
                // For each yard, sets the highlight to whether the newly selected position lists
                // that yard's Id. For example, a position holding {A, B} shown against yards A, B
                // and C sets A and B to true and C to false. A null value leaves the yard flags as
                // they are.
                _selectedPosition = value;
                if (_selectedPosition != null) {
                    foreach (var y in Yards) {
                        y.UserPositionContainsYard = _selectedPosition.SelectedYards.Any(x => x == y.Id);
                    }
                    NotifyChanged(nameof(Yards));
                }
                // A yard chosen under the previous position must not carry over to the new one.
                SelectedYard = null;
                NotifyChanged(nameof(SelectedPosition));
                NotifyChanged(nameof(SelectedYard));
            }
        }

        public ViewAction SelectedPositionDoubleClickCmd { get; set; }

        public YardButton SelectedYard {
            get { return _selectedYard; }
            // Raises a change for Yards rather than for SelectedYard.
            set {
                _selectedYard = value;
                NotifyChanged(nameof(Yards));
            }
        }

        public ViewAction SelectedYardDoubleClickCmd { get; set; }

        public UserViewModel User { get; set; }

        public byte[] UserSeal {
            get { return _userseal; }
            set {
                _userseal = value;
                NotifyChanged(nameof(UserSeal));
            }
        }

        public ObservableCollection<YardButton> Yards {
            get { return _yards; }
            set {
                _yards = value;
                NotifyChanged(nameof(Yards));
            }
        }

        public CollectionViewSource YardView { get; set; }

        /// <summary>
        /// Creates the collections and the User instance that the load methods add to or map into.
        /// It also turns on the seal upload action.
        /// </summary>
        public void InitializeComponents() {
            AddImage = true;
            User = new UserViewModel();
            Yards = new ObservableCollection<YardButton>();
            Positions = new ObservableCollection<PositionButton>();
        }

        #endregion

        #region New User
        /// <summary>
        /// On success, the new user gets a fresh Guid and an empty OldLockPinNumber. Every known
        /// position is added unassigned, with an empty yard list. On failure nothing is added and
        /// no error is shown.
        /// </summary>
        public void LoadData() {
            var response = GetPositions(new GetPositionsRequest());
            if (response.Success) {
                User = new UserViewModel {Id = Guid.NewGuid(), OldLockPinNumber = string.Empty};
                foreach (var posInfo in response.Positions) {
                    var pos =  new PositionButton();
                    Mapper.Map(posInfo, pos);
                    Positions.Add(pos);
                }
            }
        }

        /// <summary>
        /// The `as` cast yields null if the call returns something else, and then the populated
        /// null response is used instead.
        /// </summary>
        private static GetPositionsResponse GetPositions(GetPositionsRequest request) {
            var response =
                new ServiceHelper().Call<Service.Contracts.Security.ISecurityService>(
                    service => service.GetPositions(request)) as GetPositionsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetPositionsResponse>();
        }

        #endregion

        #region Existing User
        private static GetUserAndPositionsAndYardResponse GetUserAndPositionsAndYard(
            GetUserAndPositionsAndYardRequest request) {
            var response = new ServiceHelper().Call<Service.Contracts.Security.ISecurityService>(
                service => service.GetUserAndPositionsAndYard(request)) as GetUserAndPositionsAndYardResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserAndPositionsAndYardResponse>();
        }

        /// <summary>
        /// Maps the loaded user into the existing User instance and keeps its current lock pin as
        /// OldLockPinNumber. Each position is marked IsEdit and seeded with the yard ids stored for
        /// it. A failed response shows the failure information, and the lists keep whatever they
        /// already held.
        /// </summary>
        public void LoadData(Guid id) {
            var response = GetUserAndPositionsAndYard(new GetUserAndPositionsAndYardRequest {UserId = id});
            if (response.Success) {
                Mapper.Map(response.User, User);
                User.OldLockPinNumber = response.User.LockPinNumber;
                foreach (var posInfo in response.Positions) {
                    var pos = new PositionButton {IsEdit = true};
                    Mapper.Map(posInfo, pos);
                    pos.SelectedYards.AddRange(posInfo.Yards);
                    Positions.Add(pos);
                }
                NotifyChanged("");
            }
            else {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Toggles whether the user holds the selected position. Turning a held position off also
        /// empties its yard list, so no yards stay attached to a position the user lacks. Turning
        /// one on starts it with whatever yards it already lists.
        /// </summary>
        public void SelectedPositionDoubleClickCommand() {
            if (SelectedPosition != null) {
                // Looks up the entry in Positions by Id rather than using SelectedPosition
                // directly.
                var pos = Positions.FirstOrDefault(p => p.Id == SelectedPosition.Id);
                if (pos != null)
                {
                    if (pos.UserIsInPosition) {
                        pos.SelectedYards.Clear( );
                    }
                    pos.UserIsInPosition = !pos.UserIsInPosition;
                    NotifyChanged(nameof(Positions));
                }
            }
        }

        /// <summary>
        /// Needs both a position and a yard selected. It adds the yard's Id to the position's list
        /// if absent and removes it if present.
        /// </summary>
        public void SelectedYardDoubleClickCommand() {
            if (SelectedYard != null && SelectedPosition != null) {
                var pos = Positions.FirstOrDefault(p => p.Id == SelectedPosition.Id);
                if (pos != null)
                {
                    if (SelectedPosition.SelectedYards.Any(y => y == SelectedYard.Id))
                        pos.SelectedYards.Remove(SelectedYard.Id);
                    else
                        pos.SelectedYards.Add(SelectedYard.Id);
                    NotifyChanged(nameof(Positions));
                    NotifyChanged(nameof(Yards));
                    // Assigning the position again re-runs the SelectedPosition setter. That
                    // refreshes each yard's highlight from the updated list and clears
                    // SelectedYard, so a second double-click needs a fresh yard selection.
                    SelectedPosition = pos;
                }
            }
        }

        /// <summary>
        /// Marks the user as holding the selected position. The position's yard list is replaced
        /// with the Id of every loaded yard, and every yard is highlighted.
        /// </summary>
        private void AddAllYardsCommand() {
            if (SelectedPosition != null) {
                var pos = Positions.FirstOrDefault(p => p.Id == SelectedPosition.Id);
                if (pos != null) {
                    pos.UserIsInPosition = true;
                    pos.SelectedYards.Clear( );
                    pos.SelectedYards.AddRange(Yards.Select(yard => yard.Id));
                    foreach (var yard in Yards) {
                        yard.UserPositionContainsYard = true;
                    }
                    NotifyChanged(nameof(Positions));
                    NotifyChanged(nameof(Yards));
                }
            }
        }

        private static GetYardListResponse GetYardList(GetYardListRequest request) {
            var response =
                new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.GetYardList(request)) as GetYardListResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
        }

        /// <summary>
        /// Yard data is mapped into YardListDataViewModel items before Helper fills the Yards
        /// collection from them. A failed response leaves Yards empty and shows no error.
        /// </summary>
        private void LoadYards() {
            var response = GetYardList(new GetYardListRequest());
            if (response.Success) {
                List<YardListDataViewModel> dataviewModel = new List<YardListDataViewModel>();
                foreach (var item in response.Yards) {
                    YardListDataViewModel data = new YardListDataViewModel();
                    Mapper.Map(item, data);
                    dataviewModel.Add(data);
                }
                Helper.ConvertEnumerableToObservable(dataviewModel, Yards);
            }
        }

        /// <summary>
        /// Opens the email editor with the new-user email type for this user's Id.
        /// </summary>
        private void OpenEmail() {
            Controller.Action("Email", "EditEmail",
                new {emailType = EmailType.NewUser, userId = User.Id});
        }

        /// <summary>
        /// Clears the selection first. With SelectedPosition null, its setter skips the yard
        /// refresh. Then every position is unassigned and emptied, and all yard highlights are
        /// switched off.
        /// </summary>
        private void RemoveAllPositionsCommand() {
            SelectedPosition = null;
            SelectedYard = null;
            foreach (var pos in Positions) {
                pos.UserIsInPosition = false;
                pos.SelectedYards.Clear();
                foreach (var yard in Yards) {
                    yard.UserPositionContainsYard = false;
                }
            }
            NotifyChanged(nameof(Positions));
            NotifyChanged(nameof(Yards));
        }

        /// <summary>
        /// Unlike the double-click toggle, this always leaves the selected position unassigned,
        /// along with clearing its yards and switching off every yard highlight.
        /// </summary>
        private void RemoveAllYardsCommand() {
            if (SelectedPosition != null) {
                var pos = Positions.FirstOrDefault(p => p.Id == SelectedPosition.Id);
                if (pos != null) {
                    pos.UserIsInPosition = false;
                    pos.SelectedYards.Clear();
                    foreach (var yard in Yards) {
                        yard.UserPositionContainsYard = false;
                    }
                    NotifyChanged(nameof(Positions));
                    NotifyChanged(nameof(Yards));
                }
            }
        }

        /// <summary>
        /// The password is sent only when NewPassword holds non-whitespace text. The lock pin is
        /// sent whenever NewLockPinNumber is not null, including an empty string.
        /// </summary>
        private void Save() {
            var user = new UserInformation();
            Mapper.Map(User, user);

            if (!string.IsNullOrWhiteSpace(User.NewPassword))
                user.SetPassword = User.NewPassword;
            if (User.NewLockPinNumber != null)
                user.SetLockPinNumber = User.NewLockPinNumber;

            // Every position is sent, not only those the user holds, each with its SelectedYards
            // list assigned as Yards.
            var positions = new List<PositionInformation>();
            foreach (var pos in Positions) {
                var position = new PositionInformation();
                Mapper.Map(pos, position);
                position.Yards = pos.SelectedYards;
                positions.Add(position);
            }

            var response = SaveUserAndPositionsAndYard(new SaveUserAndPositionsAndYardRequest {UserInfo = user, Positions = positions});
            // On failure the view stays open with the entered data, so the user can correct it and
            // save again.
            if (!response.Success)
                MessageBoxHelper.ShowError(response.FailureInformation);
            else
                Controller.CloseViewForModel(this);
        }

        private static SaveUserAndPositionsAndYardResponse SaveUserAndPositionsAndYard(
            SaveUserAndPositionsAndYardRequest request) {
            var response = new ServiceHelper().Call<Service.Contracts.Security.ISecurityService>(
                service => service.SaveUserAndPositionsAndYard(request)) as SaveUserAndPositionsAndYardResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveUserAndPositionsAndYardResponse>();
        }

        /// <summary>
        /// Offers common image extensions. A cancelled dialog changes nothing. Otherwise the file's
        /// bytes are stored on the User model.
        /// </summary>
        private void SelectImage() {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog {
                Filter = @"Image Files(*.JPEG;*.JPG;*.GIF;*.PNG;*.TIFF)|*.JPEG;*.JPG;*.GIF;*.PNG;*.TIFF"
            };
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            User.UserSeal = Helper.GetByteArrayFromFile(openFileDialog.FileName);
        }

        #endregion
    }

    public class PositionButton : PositionViewModel {
        /// <summary>
        /// Falls back to an empty string when Name is null or empty. Text2 through Text5 are always
        /// empty.
        /// </summary>
        public string Text1 => !string.IsNullOrEmpty(Name) ? Name : "";

        public string Text2 => string.Empty;
        public string Text3 => string.Empty;
        public string Text4 => string.Empty;
        public string Text5 => string.Empty;
    }

    public class YardButton : YardListDataViewModel {
        /// <summary>
        /// Same fallback as PositionButton: an empty string when Name is null or empty.
        /// </summary>
        public string Text1 => !string.IsNullOrEmpty(Name) ? Name : "";

        public string Text2 => string.Empty;
        public string Text3 => string.Empty;
        public string Text4 => string.Empty;
        public string Text5 => string.Empty;

        /// <summary>
        /// Whether the currently selected position lists this yard. It is set by the
        /// SelectedPosition setter and by the add-all and remove-all commands.
        /// </summary>
        private bool _userPositionContainsYard;

        public bool UserPositionContainsYard {
            get { return _userPositionContainsYard; }
            set {
                _userPositionContainsYard = value;
                // Raises its own change notification so each yard's highlight updates on its own.
                NotifyChanged(nameof(UserPositionContainsYard));
            }
        }
    }
}
