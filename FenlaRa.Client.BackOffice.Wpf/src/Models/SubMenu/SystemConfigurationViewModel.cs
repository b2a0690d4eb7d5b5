/*
 * Builds the system configuration submenu. At construction a Close action is added and
 * MenuCollection is filled with one entry for each configuration area the current role may use.
 * Each entry takes its title from localized text and opens its screen through Controller.Action.
 * The HomeRolePermissions flags are read only once, in the constructor, so entries do not appear
 * or vanish if permissions change while the view is open. The order of the checks sets the order
 * of the entries on screen.
 */
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    public class SystemConfigurationViewModel : StandardViewModel
    {
        public SystemConfigurationViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            // The collection must exist before LoadActions runs, since LoadActions only adds to
            // it.
            MenuCollection = new ObservableCollection<MenuModel>();
            LoadActions();
        }

        public ViewActionDataModel SelectedViewAction { get; set; }

        public ObservableCollection<MenuModel> MenuCollection { get; set; }

        /// <summary>
        /// Each block is independent: a false flag skips just that entry, so a role with none of
        /// these permissions sees an empty menu with only Close available.
        /// </summary>
        void LoadActions()
        {
            if (HomeRolePermissions.YardMenu)
            {
                // The controller call sits inside the click lambda, so no screen opens until the
                // entry is clicked.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(TextBindingName.System_Configuration_Yard_Menu_Item_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("Yard", "List"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.SystemVariablesMenu)
            {
                // System variables open straight into an Edit action rather than a list.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.SystemConfiguration_System_Variables_Menu_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("SystemVariables", "Edit"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.UserDefinedListMenu)
            {
                // This entry and the next two, plus sales tax at the end, all open actions on the
                // Maintenance controller; only the action name and the permission flag differ.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.SystemConfiguration_User_Defined_Lists_Menu_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("Maintenance", "EditUserDefinedLists"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.EditLanguages)
            {
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.SystemConfiguration_Language_Lists_Menu_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("Maintenance", "EditLanguageLists"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.EditHoldDescriptions)
            {
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.System_Configuration_Hold_Description_Menu_Item_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("Maintenance", "DescriptionList"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.UnitsOfMeasureEdit)
            {
                // Units of measure have their own controller and open on its List action.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.SystemConfiguration_Units_OfMeasure_Menu_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("UnitsOfMeasure", "List"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.DisclaimerRules)
            {
                // Disclaimer, payment and ticket item rules share the RulesEngine controller; the
                // disclaimer entry opens the DisclosureRuleList action.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.System_Configuration_Disclaimer_Rules_Menu_Item_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("RulesEngine", "DisclosureRuleList"), null, string.Empty)
                });
            }

            if (HomeRolePermissions.PaymentRules)
            {
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.System_Configuration_Payment_Rules_Menu_Item_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("RulesEngine", "PaymentRuleList"), null, string.Empty)
                });
            }
            // Ticket item rules are gated separately from payment rules, so a role may see either
            // one without the other.
            if (HomeRolePermissions.TicketItemRules)
            {
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.System_Configuration_Ticket_Item_Rules_Menu_Item_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("RulesEngine", "TicketItemRuleList"), null, string.Empty)
                });
            }
            if (HomeRolePermissions.CurrencyMaintenance)
            {
                // Gated by CurrencyMaintenance; opens the List action.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.SystemConfiguration_Currency_Menu_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("CurrencyController", "List"), null, string.Empty)
                });
            }
         
            if (HomeRolePermissions.SalesTax)
            {
                // Sales tax is added last, so it always sits at the bottom of whichever entries
                // the role receives.
                MenuCollection.Add(new MenuModel
                {
                    Title = Helper.GetTextOptionsText(
                    TextBindingName.System_Configuration_Sales_Tax_Types_Menu_Text),
                    OnClickCommand = new ViewActionLite(o => Controller.Action("Maintenance", "SalesTaxTypeEdit"), null, string.Empty)
                });
            }

        }
    }
}
