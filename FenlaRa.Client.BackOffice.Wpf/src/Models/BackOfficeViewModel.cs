/*
 * Builds a back-office home screen whose top-level tiles each open a popup of navigation entries,
 * filtered by role permissions and module licenses. The constructor reads the license and role
 * flags once, then adds three tiles whose click commands fill ViewActionCollection when clicked.
 * Each entry is a ViewActionDataModel. Clicking an entry raises a ViewOpened alert and then asks
 * the controller to run a named action. BackOfficeViewModel listens for that alert to hide the
 * popup. MenuModel and ViewActionDataModel expose Text1 to Text4 and Image1 for tile display, with
 * only Text1 filled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using YardOptions = FenlaRa.Client.BackOffice.Wpf.Classes.YardOptions;

namespace FenlaRa.Client.BackOffice.Wpf.Models

{
    public class BackOfficeViewModel : StandardViewModel
    {
        #region Public Properties

        public ViewAction ClosePopupCommand { get; set; }

        public ViewAction GoToCommand { get; set; }

        /// <summary>
        /// Raises its notification on every set, even when the value is unchanged. The three
        /// Populate methods set it true; Alert and ClosePopupCommand set it false.
        /// </summary>
        public bool IsPopupVisible
        {
            get { return _isPopupVisible; }
            set
            {
                _isPopupVisible = value;
                NotifyChanged("IsPopupVisible");
            }
        }

        public ObservableCollection<MenuModel> MenuCollection { get; set; }

        public ViewActionDataModel SelectedViewAction { get; set; }

        /// <summary>
        /// All three menus share this one collection and clear it before each refill, so it holds
        /// only the entries of the menu opened last.
        /// </summary>
        public ObservableCollection<ViewActionDataModel> ViewActionCollection { get; set; }

        #endregion

        #region Constructor

        public BackOfficeViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this, "Close"));

            MenuCollection = new ObservableCollection<MenuModel>();
            ViewActionCollection = new ObservableCollection<ViewActionDataModel>();

            // The flags are loaded once per instance and PopulateShippingMenu reads them when
            // clicked, so license or role changes after construction are not seen.
            LoadModuleLicense();
            LoadRolePermissions();
            LoadActions();

            ClosePopupCommand = new ViewAction("", false, (a, o) => { IsPopupVisible = false; });
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the popup and replaces its entries with the configuration screens that
        /// HomeRolePermissions allows. If none are granted, the popup still opens, with an empty
        /// list.
        /// </summary>
        public void PopulateConfigurationMenu()
        {
            IsPopupVisible = true;

            ViewActionCollection.Clear();

            // The heading is a fixed string, while each entry caption is looked up through
            // Helper.GetTextOptionsText.
            SelectedMenu = "Configuration";
  
            if(HomeRolePermissions.LocalComputerSettings)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.LocalComputerSettings), "LocalComputerSettingsController", "List"));
                
            if(HomeRolePermissions.ButtonMenuDesigner)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.ButtonMenuDesigner), "ButtonMaker", "Design"));
                
            if(HomeRolePermissions.DrawerMaintenance)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.DrawerMaintenance), "Drawer", "List"));
        }

        #endregion

        #region Public Properties

        public string SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                _selectedMenu = value;
                NotifyChanged("SelectedMenu");
            }
        }

        #endregion

        #region Private Variables

        private bool _contractMaintenance;
        private bool _isPopupVisible;
        private bool _multiYardAccess;
        private bool _sellAccess;
        private bool _yard2YardTransfer;
        private string _selectedMenu;

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the tiles in display order: Configuration, Master Files, Shipping. Each click
        /// command only calls a Populate method, so permission checks happen at click time, not
        /// here.
        /// </summary>
        private void LoadActions()
        {
            MenuCollection.Add(
                new MenuModel
                {
                    Title = Helper.GetTextOptionsText(TextBindingName.Configuration),
                    OnClickCommand = new ViewActionLite(o => { PopulateConfigurationMenu(); }, null)
                });

            MenuCollection.Add(
                new MenuModel
                {
                    Title = Helper.GetTextOptionsText(TextBindingName.MasterFiles),
                    OnClickCommand = new ViewActionLite(o => { PopulateMasterFilesMenu(); }, null)
                });

            MenuCollection.Add(
                new MenuModel
                {
                    Title = Helper.GetTextOptionsText(TextBindingName.Shipping),
                    OnClickCommand = new ViewActionLite(o => { PopulateShippingMenu(); }, null)
                });
        }

        /// <summary>
        /// A module counts as licensed only if an entry for it exists and its HasLicense is true; a
        /// missing entry leaves the flag false. If several entries match one module, FirstOrDefault
        /// picks the first.
        /// </summary>
        private void LoadModuleLicense()
        {
            var sellLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Sell);
            _sellAccess = sellLicense != null && sellLicense.HasLicense;

            var multiYardAccess = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);
            _multiYardAccess = multiYardAccess != null && multiYardAccess.HasLicense;
        }

        /// <summary>
        /// Requests only the two listed role ids and copies each returned permission into its
        /// field. A role missing from the result leaves its field false. Other identifiers go to
        /// the default branch and are ignored. If a role appears twice, the last value stays.
        /// </summary>
        private void LoadRolePermissions()
        {
            var roleIdList = new List<int>
            {                
                (int) RoleType.Contract_Maintenance,                
                (int) RoleType.Yard_to_Yard_Transfer
            };

            var rolePermissionList = Helper.LoadRolesPermissions(roleIdList);

            foreach (RolePermissionInformation sd in rolePermissionList)
            {
                switch ((RoleType)sd.RoleIdentifier)
                {                        

                    case RoleType.Contract_Maintenance:
                        _contractMaintenance = sd.RolePermission;
                        break;

                    case RoleType.Yard_to_Yard_Transfer:
                        _yard2YardTransfer = sd.RolePermission;
                        break;

                    default:
                        { break;}
                }
            }
        }

        /// <summary>
        /// The pricing entry appears when either the purchase-price or the inventory-price
        /// export/import permission is granted.
        /// </summary>
        private void PopulateMasterFilesMenu()
        {
            IsPopupVisible = true;

            ViewActionCollection.Clear();

            SelectedMenu = "Master Files";            

            if (HomeRolePermissions.CommodityMaster)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.CommodityMaster), "Commodity", "List"));

            if (HomeRolePermissions.InventoryMaster)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.InventoryMaster), "Inventory", "List"));

            if (HomeRolePermissions.CustomerMaster)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerMaster), "Customer", "List"));

            if (HomeRolePermissions.ExportImportPurchasePrice || HomeRolePermissions.ExportImportInventoryPrice)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.PricingLabel), "ExportImportData", "PricingLists"));

        }        

        private void PopulateShippingMenu()
        {
            IsPopupVisible = true;
            ViewActionCollection.Clear();

            SelectedMenu = "Shipping";

            // Both contract-list entries need the ContractList permission and the Sell license.
            // The transfer entry needs the MultiYard license and the Yard_to_Yard_Transfer role
            // permission.
            if (HomeRolePermissions.ContractList && _sellAccess)
            {
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.ContractListLabel), "Shipping", "ContractList"));
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.ContractListByDocumentNbrLabel), "Shipping", "ContractListByDocumentNbr"));
            }

            if (_multiYardAccess && _yard2YardTransfer)
                ViewActionCollection.Add(GetViewAction(Helper.GetTextOptionsText(TextBindingName.ManageTransfers), "Shipping", "ManageTransfers"));
        }

        /// <summary>
        /// Subscribing Alert to the new entry is how opening a view from the popup closes the
        /// popup. The controller and action names given here are what Controller.Action receives
        /// when the entry is clicked.
        /// </summary>
        private ViewActionDataModel GetViewAction(string caption, string controller, string action)
        {
            var viewAction = new ViewActionDataModel
            {
                Caption = caption,
                ControllerName = controller,
                ControllerAction = action                
            };

            viewAction.Alert += Alert;

            return viewAction;
        }

        #endregion

        #region Private Events

        /// <summary>
        /// Only ViewOpened is handled, and it hides the popup; every other alert type does nothing.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            var type = alertEventArgs.AlertType;

            switch (type)
            {
                case AlertType.ViewOpened:
                    IsPopupVisible = false;
                    break;

                default:
                    {
                        break;
                    }
            }
        }

        #endregion
    }

    /// <summary>
    /// Top-level tile: Text1 shows Title, and Text2 to Text4 are always empty. BackOfficeViewModel
    /// sets only Title and OnClickCommand.
    /// </summary>
    public class MenuModel : ViewModelLite, Classes.Abstract.ITile
    {
        #region Public Properties

        public Brush Image1 { get; set; }

        public ViewActionLite OnClickCommand { get; set; }

        public ViewActionDataModel SelectedViewAction { get; set; }

        public string Text1
        {
            get { return Title; }
        }

        public string Text2
        {
            get { return string.Empty;}
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        public string Title { get; set; }

        public ObservableCollection<ViewActionDataModel> ViewActions { get; set; }

        #endregion
    }

    public class ViewActionDataModel : ViewModelLite, Classes.Abstract.ITile
    {
        #region Constructor

        /// <summary>
        /// The click lambda reads ControllerName and ControllerAction when it runs, not when it is
        /// built, so values set by an object initializer after this constructor are the ones used.
        /// </summary>
        public ViewActionDataModel()
        {
            Caption = string.Empty;
            ControllerName = string.Empty;
            ControllerAction = string.Empty;
            CanExecute = true;
            BrushImage = null;

            // ViewOpened is sent before navigation, so a subscriber such as
            // BackOfficeViewModel.Alert hides the popup before the new view is requested.
            OnClickCommand = new ViewActionLite(o =>
            {
                SendAlert(AlertType.ViewOpened);
                Controller.Action(ControllerName, ControllerAction);
            }, null);

        }

        #endregion

        #region Public Properties

        public Brush BrushImage { get; set; }

        public bool CanExecute { get; set; }

        public string Caption { get; set; }

        public string ControllerAction { get; set; }

        public string ControllerName { get; set; }

        /// <summary>
        /// The constructor sets BrushImage to null, so the tile shows no image unless BrushImage is
        /// assigned.
        /// </summary>
        public Brush Image1
        {
            get {return BrushImage;}
        }

        public ViewActionLite OnClickCommand { get; set; }

        public string Text1
        {
            get { return Caption; }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        #endregion
    }    
}
