/*
 * Caches the signed-in user's screen and menu permissions as static boolean properties for the
 * back-office client. LoadHomeRoles sends every identifier in Roles, together with
 * YardOptions.YardId, to the security service in one call. It then walks the returned role
 * permissions and maps each identifier onto one flag through a switch. ClearPermissions resets the
 * flags, and LoadHomeRoles only assigns flags that appear in the response, so a user switch needs
 * a clear and then a load. All state is static and shared process-wide, so any reader sees the
 * result of the last load.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    #region Using Directives

    using System.Collections.Generic;
    using Helpers;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using FenlaRa.Service.Contracts.Security;
    using RoleType = FenlaRa.Service.Contracts.BackOffice.RoleType;

    #endregion

    /// <summary>
    /// Holds the signed-in user's screen and menu permissions as static flags, filled by
    /// LoadHomeRoles and reset by ClearPermissions; every flag starts false so nothing opens before
    /// the service answers.
    /// </summary>
    public static class HomeRolePermissions
    {
        #region Constructor

        /// <summary>
        /// Runs once, before the first access to any member of HomeRolePermissions, so Roles is
        /// already built when LoadHomeRoles or ClearPermissions first reads or touches the class.
        /// </summary>
        static HomeRolePermissions()
        {
            // These assignments only repeat the C# default for bool; flags not listed here, such
            // as ViewBuyDashboard or SalesTax, also start false.
            AssignRole = false;
            UserMenu = false;
            AddRole = false;
            ScrapBuying = false;
            ShippingMenu = false;
            SeeAdminMenu = false;
            InventoryMenu = false;
            YardMenu = false;
            CustomerMaster = false;
            CommodityMaster = false;
            SystemVariablesMenu = false;
            UserDefinedListMenu = false;
            // The role identifiers sent to the service. A role left out of this list is never
            // returned, so its flag stays false even when a matching case exists in LoadHomeRoles.
            Roles = new List<int>
            {
                (int) RoleType.Assign_Role,
                (int) RoleType.User_Menu,
                (int) RoleType.Add_Role,
                (int) RoleType.Scrap_Buying,
                (int) RoleType.Shipping_Menu,
                (int) RoleType.See_Admin_Menu,
                (int) RoleType.Inventory_Menu,
                (int) RoleType.Yard_Information,
                (int) RoleType.Customer_Master_File,
                (int) RoleType.Commodity_Maintenance,
                (int) RoleType.System_Variables_Menu,
                (int) RoleType.User_Defined_List_Display,
                (int) RoleType.User_Defined_List_Edit,
                (int) RoleType.Button_Menu_Designer,
                (int) RoleType.Drawer_Maintenance,
                (int) RoleType.Export_And_Import_Purchase_Price,
                (int) RoleType.Edit_Hold_Descriptions,
                (int) RoleType.Units_Of_Measure_Edits,
                (int) RoleType.Disclaimer_Rules,
                (int) RoleType.Payment_Rules,
                (int) RoleType.Ticket_Item_Rules,
                (int) RoleType.Reward_Maintenance,
                (int) RoleType.Edit_Languages,
                (int) RoleType.Inventory_Master,
                (int) RoleType.Contract_Maintenance,
                (int) RoleType.Currency_Maintenance,
                (int) RoleType.Export_And_Import_Inventory_Price,
                (int) RoleType.Contract_List,
                (int) RoleType.Back_Office_Menu,
                (int) RoleType.View_Buy_Dashboard,
                (int) RoleType.Dispatch_Menu,
                (int) RoleType.Local_Computer_Settings,
                (int) RoleType.Sales_Tax
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filled from View_Buy_Dashboard in LoadHomeRoles and reset by ClearPermissions.
        /// </summary>
        public static bool ViewBuyDashboard { get; set; }
        /// <summary>
        /// Filled from the Dispatch_Menu role, so the flag name and the role name differ.
        /// </summary>
        public static bool ViewDispatch { get; set; }
        public static bool AssignRole { get; set; }
        public static bool UserMenu { get; set; }
        public static bool AddRole { get; set; }
        public static bool ScrapBuying { get; set; }
        public static bool ShippingMenu { get; set; }
        public static bool SeeAdminMenu { get; set; }
        public static bool InventoryMenu { get; set; }
        /// <summary>
        /// Filled from Yard_Information, not from a role named after this flag.
        /// </summary>
        public static bool YardMenu { get; set; }
        /// <summary>
        /// Filled from Customer_Master_File.
        /// </summary>
        public static bool CustomerMaster { get; set; }
        /// <summary>
        /// Filled from Commodity_Maintenance, although the flag says Master.
        /// </summary>
        public static bool CommodityMaster { get; set; }
        public static bool SystemVariablesMenu { get; set; }
        /// <summary>
        /// Fed by two roles, User_Defined_List_Display and User_Defined_List_Edit; LoadHomeRoles
        /// can only set it true, never false.
        /// </summary>
        public static bool UserDefinedListMenu { get; set; }
        public static bool ButtonMenuDesigner { get; set; }
        public static bool DrawerMaintenance { get; set; }
        public static bool ExportImportPurchasePrice { get; set; }
        public static bool ExportImportInventoryPrice { get; set; }
        public static bool EditHoldDescriptions { get; set; }
        public static bool UnitsOfMeasureEdit { get; set; }
        public static bool DisclaimerRules { get; set; }
        public static bool PaymentRules { get; set; }
        public static bool TicketItemRules { get; set; }
        public static bool RewardMaintenance { get; set; }
        public static bool EditLanguages { get; set; }
        public static bool InventoryMaster { get; set; }
        public static bool ContractMaintenance { get; set; }
        /// <summary>
        /// Not reset by ClearPermissions. Example: user A loads with Currency_Maintenance true,
        /// ClearPermissions runs, and user B's response lacks that identifier; the flag still reads
        /// true for B.
        /// </summary>
        public static bool CurrencyMaintenance { get; set; }
        public static bool ContractList { get; set; }
        /// <summary>
        /// Filled from Back_Office_Menu.
        /// </summary>
        public static bool BackOffice { get; set; }
        public static bool LocalComputerSettings { get; set; }
        public static bool SalesTax { get; set; }
        /// <summary>
        /// Public and settable. Editing or replacing this list changes which identifiers the next
        /// LoadHomeRoles sends, and a flag whose role is absent from it is never set by a load.
        /// </summary>
        public static List<int> Roles { get; set; }

        #endregion

        /// <summary>
        /// Resets every flag to false, for example before a different user's roles are loaded. It
        /// does not touch CurrencyMaintenance, so that flag keeps its last loaded value.
        /// </summary>
        public static void ClearPermissions()
        {
            // Does not touch Roles; the list of identifiers to request stays the same across
            // users.
            AssignRole = false;
            UserMenu = false;
            AddRole = false;
            ScrapBuying = false;
            ShippingMenu = false;
            SeeAdminMenu = false;
            InventoryMenu = false;
            YardMenu = false;
            CustomerMaster = false;
            CommodityMaster = false;
            SystemVariablesMenu = false;
            UserDefinedListMenu = false;
            InventoryMaster = false;
            ContractMaintenance = false;
            ContractList = false;
            ButtonMenuDesigner = false;
            DrawerMaintenance = false;
            ExportImportInventoryPrice = false;
            EditHoldDescriptions = false;
            UnitsOfMeasureEdit = false;
            DisclaimerRules = false;
            PaymentRules = false;
            TicketItemRules = false;
            RewardMaintenance = false;
            EditLanguages = false;
            ExportImportPurchasePrice = false;
            BackOffice = false;
            // Reset here even though the static constructor never assigns them; they start false
            // only through the bool default.
            ViewBuyDashboard = false;
            ViewDispatch = false;
            LocalComputerSettings = false;
            SalesTax = false;
        }
        /// <summary>
        /// Never returns null: a null or wrongly typed service result becomes a populated null
        /// response, so callers can read Success directly.
        /// </summary>
        private static GetRolesPermissionResponse GetRolesPermission(GetRolesPermissionRequest request)
        {
            // A new ServiceHelper is created per call, and the lambda just forwards the request to
            // ISecurityService.GetRolesPermission; the as cast yields null for any other result
            // type.
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetRolesPermission(request)) as GetRolesPermissionResponse;

            if (response == null)
            {
                // Substitutes an object for a missing result, so LoadHomeRoles can test Success
                // without a null check of its own.
                response = ServiceHelper.PopulateNullResponse<GetRolesPermissionResponse>();
            }

            return response;
        }
        /// <summary>
        /// Loads permissions for the current yard. Flags are only ever set here, never cleared
        /// first, so call ClearPermissions beforehand when switching users or a flag missing from
        /// the response keeps its old value.
        /// </summary>
        public static void LoadHomeRoles()
        {
            // One request carries the current yard id and the whole Roles list, so all flags come
            // from a single service round trip for that yard.
            var response = GetRolesPermission(new GetRolesPermissionRequest { YardId = YardOptions.YardId, RoleIdentifiers = Roles });

            // On failure no flag changes; the user sees the error and keeps whatever permissions
            // were set before.
            if (response.Success)
            {
                // Entries are applied in response order. For a plain flag, a later duplicate
                // overwrites an earlier one: Sales_Tax true followed by Sales_Tax false leaves
                // SalesTax false. A null RolePermissions makes this foreach throw.
                foreach (var permission in response.RolePermissions)
                {
                    // Identifiers with no case here are ignored silently.
                    switch ((RoleType)permission.RoleIdentifier)
                    {
                        // The int identifier is cast straight to RoleType, so an identifier that
                        // matches no enum member still casts but falls through every case.
                        case RoleType.Assign_Role:
                            AssignRole = permission.RolePermission;
                            break;
                        case RoleType.User_Menu:
                            UserMenu = permission.RolePermission;
                            break;
                        // This role drives InventoryMenu, not a documents flag; the mapping is by
                        // role, not by name.
                        case RoleType.Inventory_Menu:
                            InventoryMenu = permission.RolePermission;
                            break;
                        // Add_Role and Assign_Role are separate identifiers with separate flags;
                        // granting one does not set the other.
                        case RoleType.Add_Role:
                            AddRole = permission.RolePermission;
                            break;
                        case RoleType.Scrap_Buying:
                            ScrapBuying = permission.RolePermission;
                            break;
                        case RoleType.Shipping_Menu:
                            ShippingMenu = permission.RolePermission;
                            break;
                        case RoleType.See_Admin_Menu:
                            SeeAdminMenu = permission.RolePermission;
                            break;
                        // The yard role's flag is YardMenu, so code that checks yard screens reads
                        // that name.
                        case RoleType.Yard_Information:
                            YardMenu = permission.RolePermission;
                            break;
                        case RoleType.Customer_Master_File:
                            CustomerMaster = permission.RolePermission;
                            break;
                        case RoleType.Commodity_Maintenance:
                            CommodityMaster = permission.RolePermission;
                            break;
                        case RoleType.System_Variables_Menu:
                            SystemVariablesMenu = permission.RolePermission;
                            break;
                        // Both screen layout roles feed one flag and can only turn it on. A false
                        // for one must not clear a true from the other, so both must be false for
                        // the menu to stay hidden (unless it was already set earlier).
                        case RoleType.User_Defined_List_Display:
                            // Worked cases: display true and edit false gives true; both false
                            // leaves the value from before this loop, which is false right after
                            // ClearPermissions; both true gives true.
                            if (permission.RolePermission)
                            {
                                UserDefinedListMenu = true;
                            }
                            break;
                        // Same rule as the display case, so the order of the two identifiers in
                        // the response does not change the outcome.
                        case RoleType.User_Defined_List_Edit:
                            if (permission.RolePermission)
                            {
                                UserDefinedListMenu = true;
                            }
                            break;
                        case RoleType.Button_Menu_Designer:
                            ButtonMenuDesigner = permission.RolePermission;
                            break;
                        case RoleType.Drawer_Maintenance:
                            DrawerMaintenance = permission.RolePermission;
                            break;
                        case RoleType.Export_And_Import_Purchase_Price:
                            ExportImportPurchasePrice = permission.RolePermission;
                            break;
                        case RoleType.Edit_Hold_Descriptions:
                            EditHoldDescriptions = permission.RolePermission;
                            break;
                        case RoleType.Units_Of_Measure_Edits:
                            UnitsOfMeasureEdit = permission.RolePermission;
                            break;
                        case RoleType.Disclaimer_Rules:
                            DisclaimerRules = permission.RolePermission;
                            break;
                        case RoleType.Payment_Rules:
                            PaymentRules = permission.RolePermission;
                            break;
                        case RoleType.Ticket_Item_Rules:
                            TicketItemRules = permission.RolePermission;
                            break;
                        case RoleType.Reward_Maintenance:
                            RewardMaintenance = permission.RolePermission;
                            break;
                        case RoleType.Edit_Languages:
                            EditLanguages = permission.RolePermission;
                            break;
                        case RoleType.Inventory_Master:
                            InventoryMaster = permission.RolePermission;
                            break;
                        case RoleType.Contract_Maintenance:
                            ContractMaintenance = permission.RolePermission;
                            break;
                        // The value written here is the only way this flag changes, because
                        // ClearPermissions skips it.
                        case RoleType.Currency_Maintenance:
                            CurrencyMaintenance = permission.RolePermission;
                            break;
                        // Inventory price and purchase price import/export are separate
                        // identifiers feeding ExportImportInventoryPrice and
                        // ExportImportPurchasePrice respectively.
                        case RoleType.Export_And_Import_Inventory_Price:
                            ExportImportInventoryPrice = permission.RolePermission;
                            break;
                        case RoleType.Contract_List:
                            ContractList = permission.RolePermission;
                            break;
                        // Back_Office_Menu maps to BackOffice, not to a flag with Menu in its
                        // name.
                        case RoleType.Back_Office_Menu:
                            BackOffice = permission.RolePermission;
                            break;
                        case RoleType.View_Buy_Dashboard:
                            ViewBuyDashboard = permission.RolePermission;
                            break;
                        // Dispatch_Menu sets ViewDispatch, the flag named in the properties list
                        // as a view permission.
                        case RoleType.Dispatch_Menu:
                            ViewDispatch = permission.RolePermission;
                            break;
                        case RoleType.Local_Computer_Settings:
                            LocalComputerSettings = permission.RolePermission;
                            break;
                        // Sales_Tax is the last case, and its identifier is also the last one the
                        // static constructor adds to Roles.
                        case RoleType.Sales_Tax:
                            SalesTax = permission.RolePermission;
                            break;
                    }
                }
            }
            else
            {
                // Shown as a message box, so this call blocks until the user dismisses it.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

    }
}
