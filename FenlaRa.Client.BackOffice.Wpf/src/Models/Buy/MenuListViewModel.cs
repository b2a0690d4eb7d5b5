/*
 * Shows the commodity button menus whose type is Home screen, loaded from the back-office service
 * in the background. The view closes as soon as one is chosen, leaving the choice in SelectedMenu.
 * Cancel closes it through the cancel path instead.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    #region

    using System.Collections.ObjectModel;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;

    using CODE.Framework.Wpf.Mvvm;

    #endregion

    public class MenuListViewModel : ViewModel, IViewModelExtended
    {
        #region Fields

        private ObservableCollection<MenuListDataViewModel> _menuList = new ObservableCollection<MenuListDataViewModel>();

        /// <summary>
        /// Starts as a blank entry with an empty id and name, so SelectedMenu is not null when the
        /// view is cancelled without a choice.
        /// </summary>
        private MenuListDataViewModel _selectedMenu = new MenuListDataViewModel();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public MenuListViewModel()
        {
            this.LoadMenuList();

            this.Actions.Add(
                new ViewAction(
                    "Cancel",
                    false,
                    (a, o) => { ViewModelExtensions.Cancel(this); }));
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the menulist.
        /// </summary>
        public ObservableCollection<MenuListDataViewModel> MenuList
        {
            get
            {
                return this._menuList;
            }

            // Replacing the collection raises no change notification; the loader clears and adds
            // to the existing instance instead.
            set
            {
                this._menuList = value;
            }
        }

        /// <summary>
        ///     Gets or sets the cancel command.
        /// </summary>
        public ViewAction CancelCmd { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether is cancel.
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        ///     Gets or sets the selected menu.
        /// </summary>
        public MenuListDataViewModel SelectedMenu
        {
            get
            {
                return this._selectedMenu;
            }

            // Any assignment, null included, closes the view immediately, so choosing an entry is
            // the last step in this view.
            set
            {
                this._selectedMenu = value;
                Controller.CloseViewForModel(this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Falls back to the response from PopulateNullResponse when the call's result is null or
        /// not a GetButtonMenuListResponse.
        /// </summary>
        private static GetButtonMenuListResponse GetButtonMenuList(GetButtonMenuListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response =
                serviceHelper.Call<IBackOfficeService>(service => service.GetButtonMenuList(request)) as
                GetButtonMenuListResponse ?? ServiceHelper.PopulateNullResponse<GetButtonMenuListResponse>();

            return response;
        }

        private void LoadMenuList()
        {
            // Cleared before the background call starts, so any earlier entries are gone while the
            // response is pending.
            this.MenuList.Clear();
            AsyncWorker.Execute(
                () => GetButtonMenuList(new GetButtonMenuListRequest() { MenuType = MenuType.Commodity }),
                response =>
                    {
                        // Only menus whose Type equals exactly Home screen are listed; any other
                        // menus returned for the commodity request are dropped. On failure the
                        // service's failure text is shown, and the list stays empty.
                        if (response.Success)
                        {
                            foreach (var item in response.Menus)
                            {
                                if (item.Type == "Home screen")
                                {
                                    this.MenuList.Add(new MenuListDataViewModel { Id = item.Id, MenuName = item.Description });
                                }
                            }
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },
                this);
        }

        #endregion
    }
}
