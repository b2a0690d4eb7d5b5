/*
 * Builds the view model's commands: the toolbar Actions list (save template, validated save,
 * reset, cancel) and a long set of separately bound command properties, each of which forwards to
 * a lookup, date or selection method elsewhere in the class. Every command is built the same way:
 * a caption, false as the second argument, and a lambda that ignores both of its parameters. Only
 * the validated save has logic of its own. It calls SaveReportParameters, then runs the
 * validations, and it closes the view only when none of them fail.
 */
using System.Linq;
using System.Windows.Threading;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public partial class ViewReportParameterViewModel : ViewModel
    {
        /// <summary>
        /// Clears and refills Actions and reassigns every command property, so the bindings pick up
        /// new instances each time it runs.
        /// </summary>
        private void LoadActions()
        {
            // Clearing first means a repeated call replaces the toolbar entries instead of adding
            // a second copy of each.
            Actions.Clear();
            // This action does not validate, does not close the view and leaves Saved untouched,
            // unlike the Save action below.
            Actions.Add(new ViewAction("Save Template", false, (a, o) => SaveReportTemplate()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) =>
            {
                // This runs before validation, so its effect happens even when the checks below
                // fail and the view stays open.
                SaveReportParameters();
                // Only failed results are kept. ToList evaluates the query once, so Any and
                // ForEach work on the same list and RunValidations is not enumerated twice.
                var result = RunValidations().Where(val => val.Success == false).ToList();
                if (result.Any())
                {
                    // Each failure gets its own status message, queued at ApplicationIdle
                    // priority. The return then leaves Saved unchanged and the view open, so the
                    // user can correct the values and save again.
                    result.ForEach(itm => StatusMessageHelper.Show(itm.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle));
                    return;
                }
                // Saved is set before the view closes, so anything that reads it once the view is
                // gone sees true. Cancel closes without setting it.
                Saved = true;
                Controller.CloseViewForModel(this);
            }));
            Actions.Add(new ViewAction("Reset Parameters", false, (a, o) => ResetParameters()));
            // Cancel closes immediately, with no validation and no call to SaveReportParameters.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Controller.CloseViewForModel(this)));
            // From here on the commands are not added to Actions. They are assigned to properties
            // so that individual controls can bind to them directly.
            GetMultiCommodityCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetMultiCommodity), false, (a, o) => GetMultiCommodity());
            GetMultiInventoryCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetMultiInventory), false, (a, o) => GetMultiInventory());
            GetCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetCustomer), false, (a, o) => GetCustomer());
            GetYardCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetYard), false, (a, o) => GetYard());
            GetAllYardCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetAllCustomersAndYards), false, (a, o) => GetAllYards());
            GetAccountManagerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetAccountManager), false, (a, o) => GetAccountManager());
            GetCustomerIndustryCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetCustomerIndustry), false, (a, o) => GetCustomerIndustry());
            GetCommodityGroupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetCommodityGroup), false, (a, o) => GetCommodityGroup());
            GetAccountTypeCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetAccountTypes), false, (a, o) => GetAccountType());
            GetPaymentTypeCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetPaymentTypes), false, (a, o) => GetPaymentType());
            GetMenuCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetMenu), false, (a, o) => GetMenu());
            GetUserCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetUsers), false, (a, o) => GetUsers());
            GetDrawerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetDrawers), false, (a, o) => GetDrawers());
            GetCheckingAccountsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetCheckingAccounts), false, (a, o) => GetCheckingAccounts());
            GetTransactionsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetTransactionTypes), false, (a, o) => GetTransactionTypes());
            GetInventoryGroupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetInventoryGroups), false, (a, o) => GetInventoryGroup());
            // The five start/end pairs share the same two captions and differ only in their
            // arguments. Pair 1 passes (false, 0), pair 2 passes (true, 0), and pairs 3 to 5 pass
            // false with 1, 2 and 3. Adding another pair means choosing an unused combination.
            SetStartToEndCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetStartToEnd), false, (a, o) => SetStartToEnd(false, 0));
            SetEndToStartCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetEndToStart), false, (a, o) => SetEndToStart(false, 0));
            SetStartToEndCommand2 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetStartToEnd), false, (a, o) => SetStartToEnd(true, 0));
            SetEndToStartCommand2 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetEndToStart), false, (a, o) => SetEndToStart(true, 0));
            SetStartToEndCommand3 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetStartToEnd), false, (a, o) => SetStartToEnd(false, 1));
            SetEndToStartCommand3 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetEndToStart), false, (a, o) => SetEndToStart(false, 1));
            SetStartToEndCommand4 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetStartToEnd), false, (a, o) => SetStartToEnd(false, 2));
            SetEndToStartCommand4 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetEndToStart), false, (a, o) => SetEndToStart(false, 2));
            SetStartToEndCommand5 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetStartToEnd), false, (a, o) => SetStartToEnd(false, 3));
            SetEndToStartCommand5 = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SetEndToStart), false, (a, o) => SetEndToStart(false, 3));
            GetPackStatusCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetPackStatus), false, (a, o) => GetPackStatus());
            GetBookingCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetBooking), false, (a, o) => GetBooking());
            // These captions come from generic text bindings such as Void, Status and Container.
            // GetContainersCommand and GetContainerCommand both show "Container" but call
            // different methods, so the visible caption does not tell the two apart.
            GetVoidTypesCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Void), false, (a, o) => GetVoidTypes());
            GetContainerTypesCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContainerType), false, (a, o) => GetContainerTypes());
            GetTrucksCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Truck), false, (a, o) => GetTrucks());
            GetTruckStatusesCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Status), false, (a, o) => GetTruckStatuses());
            GetTruckTypesCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.TruckType), false, (a, o) => GetTruckTypes());
            GetWorkOrderCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WorkOrder), false, (a, o) => GetWorkOrderStatus());
            GetContainersCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Container), false, (a, o) => GetContainers());
            GetContainerStatusesCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContainerStatus), false, (a, o) => GetContainerStatus());
            GetYardLocationsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardLocation), false, (a, o) => GetYardLocations());
            GetContainerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Container), false, (a, o) => GetContainer());
            GetDriversCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Driver), false, (a, o) => GetDrivers());
            GetCertificateTypeCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CertificateType), false, (a, o) => GetCertificateTypes());
            // The three quick-date commands use the same literal caption and differ only in which
            // date-range control type they pass. DateRange1 to DateRange3 map one to one onto
            // GetQuickDateCommand1 to GetQuickDateCommand3.
            GetQuickDateCommand1 = new ViewAction("Get Quick Date", false, (a, o) => GetQuickDateSelection(ReportParameterControlTypes.DateRange1));
            GetQuickDateCommand2 = new ViewAction("Get Quick Date", false, (a, o) => GetQuickDateSelection(ReportParameterControlTypes.DateRange2));
            GetQuickDateCommand3 = new ViewAction("Get Quick Date", false, (a, o) => GetQuickDateSelection(ReportParameterControlTypes.DateRange3));
        }
    }
}
