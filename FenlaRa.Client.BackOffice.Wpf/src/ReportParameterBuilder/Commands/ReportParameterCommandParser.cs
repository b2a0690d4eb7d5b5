/*
 * Maps a report parameter control type to a command bound to a given view model. Get builds the
 * full factory list, takes the first factory whose CommandEnum equals the requested type, and asks
 * that factory to make a command for the view model. If no factory matches, Get returns null.
 * Every call creates fresh factory instances, and the matching factory stays reachable through the
 * handler it subscribes on the view model.
 */
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class ReportParameterCommandParser
    {
        public static ICommand Get(ReportParameterControlTypes @enum, ViewReportParameterViewModel args)
        {
            // The array is searched in order, and the first match wins. For example, passing
            // ReportParameterControlTypes.PickUser walks the array until PickUserCommand, whose
            // getter returns that value, and stops there.
            var commandFactory = GetAll().FirstOrDefault(cmd => cmd.CommandEnum == @enum);
            // Callers must handle a null result for a type that has no factory. args is passed
            // through unchecked, and the factories shown here dereference it when subscribing, so
            // a null view model throws inside MakeCommand.
            return commandFactory == null ? null : commandFactory.MakeCommand(args);
        }
        /// <summary>
        /// These instances serve only as factories: they have no Args, so Execute on them would
        /// return at once. A new array is allocated on each call, so calls to Get share no factory
        /// state. A control type whose factory is not listed here always gets null from Get.
        /// </summary>
        static IEnumerable<ICommandFactory> GetAll()
        {
            return new ICommandFactory[]
                       {
                            new AgedPayablesFilterCommand(),
                            new CommodityGroupCommand(),
                            new CommoditySortCommand(),
                            new CompanyTypeCommand(),
                            new ComparativeEndDateCommand(),
                            new ComparativeStartDateCommand(),
                            new ContainerDateFilterCommand(),
                            new ContainerOrderByFilterCommand(),
                            new ContainerStatusCommand(),
                            new ContainerStatusListCommand(),
                            new CurrencyCommand(),
                            new CustomerFilterCommand(),
                            new DateFilterCommand(),
                            new DriverDateFilterCommand(),
                            new EndDateCommand(),
                            new EndDateNoFilterCommand(),
                            new GeneralLedgerChecksCommand(),
                            new GeneralLedgerPostPurchasesByCommand(),
                            new GeneralLedgerPostPurchasesToCommand(),
                            new GraphTimeScaleFilterCommand(),
                            new GroupYardParentFilterCommand(),
                            new InventoryActivityFilterCommand(),
                            new InvoiceTransferStatusFilterCommand(),
                            new MultiCommodityPickerCommand(),
                            new MultiInventoryPickerCommand(),
                            new PackStatusFilterCommand(),
                            new PackStatusListCommand(),
                            new PeriodicTotalsFilterCommand(),
                            new PickAccountManagerCommand(),
                            new PickAccountTypeCommand(),
                            new PickCertificateTypeCommand(),
                            new PickCheckingAccountCommand(),
                            new PickContainerCommand(),
                            new PickContainerTypeCommand(),
                            new PickCustomerCommand(),
                            new PickDrawerCommand(),
                            new PickDriverCommand(),
                            new PickInventoryGroupCommand(),
                            new PickMenuCommand(),
                            new PickPaymentMethodCommand(),
                            new PickTransactionTypeCommand(),
                            new PickTruckCommand(),
                            new PickTruckStatusCommand(),
                            new PickTruckTypeCommand(),
                            new PickUserCommand(), 
                            new PickVoidTypeCommand(), 
                            new PickYardLocationCommand(), 
                            new ScalePurchaseFilterCommand(),
                            new ShipmentInvoiceStatusFilterCommand(),
                            new StartDateCommand(),
                            new TruckDateFilterCommand(),
                            new TruckGroupByFilterCommand(),
                            new TruckOrderByFilterCommand(),
                            new WorkOrderStatusFilterCommand(),
                            new WorkOrderStatusListCommand(),
                            new YardsCommand(),
                            new CustomerRankingValueCommand(),
                            new CustomerDateFilterCommand(),
                            new ServiceHistoryValueCommand(),
                            new TextCommand(),
                            new BuyCustomerTypeCommand(),
                            new PickCustomerIndustryCommand()
                       };
        }
    }
}
