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

        static HomeRolePermissions()
        {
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
                (int) RoleType.AssignPermissions,
                (int) RoleType.MaintenanceUserDbi,
                (int) RoleType.MaintenanceMaintenance,
                (int) RoleType.TransactionScrapBuy,
                (int) RoleType.MaintenanceTransfer,
                (int) RoleType.Administrator,
                (int) RoleType.TransactionInformationDocuments,
                (int) RoleType.TransactionInformationScrapyardLoadTruck,
                (int) RoleType.MaintenanceNumbersNuIii,
                (int) RoleType.MaintenanceClassFeCommonList,
                (int) RoleType.SystemVariables,
                (int) RoleType.EditorAndDesignerScreenLayoutType1,
                (int) RoleType.EditorAndDesignerScreenLayoutType2,
                (int) RoleType.AccessButtonMenuDesigner,
                (int) RoleType.MaintenanceDrawers,
                (int) RoleType.ExportImportPurchasePrice,
                (int) RoleType.EditorAndDesignerHoldDescriptions,
                (int) RoleType.EditorAndDesignerCommoditiesManage,
                (int) RoleType.TransactionDisclaimer,
                (int) RoleType.TransactionControlPayment,
                (int) RoleType.TransactionControlItem,
                (int) RoleType.EditorAndDesignerRewards,
                (int) RoleType.EditLanguages,
                (int) RoleType.InventoryMaster,
                (int) RoleType.ContractMaintenance,
                (int) RoleType.CurrencyListMaintenance,
                (int) RoleType.ExportImportInventoryPrice,
                (int) RoleType.ContractEntryAndInquiry,
                (int) RoleType.BackOfficeAdministrator,
                (int) RoleType.ViewBuyDashboard,
                (int) RoleType.ViewDispatch,
                (int) RoleType.LocalComputerSettingsMaintenance,
                (int) RoleType.SalesTaxMaintenance
            };
        }

        #endregion

        #region Properties

        public static bool ViewBuyDashboard { get; set; }
        public static bool ViewDispatch { get; set; }
        public static bool AssignRole { get; set; }
        public static bool UserMenu { get; set; }
        public static bool AddRole { get; set; }
        public static bool ScrapBuying { get; set; }
        public static bool ShippingMenu { get; set; }
        public static bool SeeAdminMenu { get; set; }
        public static bool InventoryMenu { get; set; }
        public static bool YardMenu { get; set; }
        public static bool CustomerMaster { get; set; }
        public static bool CommodityMaster { get; set; }
        public static bool SystemVariablesMenu { get; set; }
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
        public static bool CurrencyMaintenance { get; set; }
        public static bool ContractList { get; set; }
        public static bool BackOffice { get; set; }
        public static bool LocalComputerSettings { get; set; }
        public static bool SalesTax { get; set; }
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
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetRolesPermission(request)) as GetRolesPermissionResponse;

            if (response == null)
            {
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
            var response = GetRolesPermission(new GetRolesPermissionRequest { YardId = YardOptions.YardId, RoleIdentifiers = Roles });

            // On failure no flag changes; the user sees the error and keeps whatever permissions
            // were set before.
            if (response.Success)
            {
                foreach (var permission in response.RolePermissions)
                {
                    // Identifiers with no case here are ignored silently.
                    switch ((RoleType)permission.RoleIdentifier)
                    {
                        case RoleType.AssignPermissions:
                            AssignRole = permission.RolePermission;
                            break;
                        case RoleType.MaintenanceUserDbi:
                            UserMenu = permission.RolePermission;
                            break;
                        // This role drives InventoryMenu, not a documents flag; the mapping is by
                        // role, not by name.
                        case RoleType.TransactionInformationDocuments:
                            InventoryMenu = permission.RolePermission;
                            break;
                        case RoleType.MaintenanceMaintenance:
                            AddRole = permission.RolePermission;
                            break;
                        case RoleType.TransactionScrapBuy:
                            ScrapBuying = permission.RolePermission;
                            break;
                        case RoleType.MaintenanceTransfer:
                            ShippingMenu = permission.RolePermission;
                            break;
                        case RoleType.Administrator:
                            SeeAdminMenu = permission.RolePermission;
                            break;
                        case RoleType.TransactionInformationScrapyardLoadTruck:
                            YardMenu = permission.RolePermission;
                            break;
                        case RoleType.MaintenanceNumbersNuIii:
                            CustomerMaster = permission.RolePermission;
                            break;
                        case RoleType.MaintenanceClassFeCommonList:
                            CommodityMaster = permission.RolePermission;
                            break;
                        case RoleType.SystemVariables:
                            SystemVariablesMenu = permission.RolePermission;
                            break;
                        // Both screen layout roles feed one flag and can only turn it on. A false
                        // for one must not clear a true from the other, so both must be false for
                        // the menu to stay hidden (unless it was already set earlier).
                        case RoleType.EditorAndDesignerScreenLayoutType1:
                            if (permission.RolePermission)
                            {
                                UserDefinedListMenu = true;
                            }
                            break;
                        case RoleType.EditorAndDesignerScreenLayoutType2:
                            if (permission.RolePermission)
                            {
                                UserDefinedListMenu = true;
                            }
                            break;
                        case RoleType.AccessButtonMenuDesigner:
                            ButtonMenuDesigner = permission.RolePermission;
                            break;
                        case RoleType.MaintenanceDrawers:
                            DrawerMaintenance = permission.RolePermission;
                            break;
                        case RoleType.ExportImportPurchasePrice:
                            ExportImportPurchasePrice = permission.RolePermission;
                            break;
                        case RoleType.EditorAndDesignerHoldDescriptions:
                            EditHoldDescriptions = permission.RolePermission;
                            break;
                        case RoleType.EditorAndDesignerCommoditiesManage:
                            UnitsOfMeasureEdit = permission.RolePermission;
                            break;
                        case RoleType.TransactionDisclaimer:
                            DisclaimerRules = permission.RolePermission;
                            break;
                        case RoleType.TransactionControlPayment:
                            PaymentRules = permission.RolePermission;
                            break;
                        case RoleType.TransactionControlItem:
                            TicketItemRules = permission.RolePermission;
                            break;
                        case RoleType.EditorAndDesignerRewards:
                            RewardMaintenance = permission.RolePermission;
                            break;
                        case RoleType.EditLanguages:
                            EditLanguages = permission.RolePermission;
                            break;
                        case RoleType.InventoryMaster:
                            InventoryMaster = permission.RolePermission;
                            break;
                        case RoleType.ContractMaintenance:
                            ContractMaintenance = permission.RolePermission;
                            break;
                        case RoleType.CurrencyListMaintenance:
                            CurrencyMaintenance = permission.RolePermission;
                            break;
                        case RoleType.ExportImportInventoryPrice:
                            ExportImportInventoryPrice = permission.RolePermission;
                            break;
                        case RoleType.ContractEntryAndInquiry:
                            ContractList = permission.RolePermission;
                            break;
                        case RoleType.BackOfficeAdministrator:
                            BackOffice = permission.RolePermission;
                            break;
                        case RoleType.ViewBuyDashboard:
                            ViewBuyDashboard = permission.RolePermission;
                            break;
                        case RoleType.ViewDispatch:
                            ViewDispatch = permission.RolePermission;
                            break;
                        case RoleType.LocalComputerSettingsMaintenance:
                            LocalComputerSettings = permission.RolePermission;
                            break;
                        case RoleType.SalesTaxMaintenance:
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
