/*
 * Resolves a report command from a report name or a command type by scanning a fixed list of
 * command factories and asking the first match to build a command that carries the given report
 * arguments. GetAll builds a new array of factory objects on every call, so each lookup starts
 * from fresh instances and no state is kept between lookups. Both lookups return null rather than
 * throwing when nothing matches, and throw ArgumentException only when the name or type is
 * missing.
 */
namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Interfaces;
    using Args;
    using Response;

    /// <summary>
    /// All members are static, so callers use GetByName or GetByType directly without creating a
    /// parser.
    /// </summary>
    public class ReportCommandParser
    {
        /// <summary>
        /// Registry of every command the parser can resolve; a command class left out of this array
        /// cannot be found by either lookup. Order matters because both lookups use FirstOrDefault:
        /// the earliest entry whose name or type matches wins, so if two entries ever shared a
        /// CommandName, the later one could never be reached by name.
        /// </summary>
        private static IEnumerable<ICommandFactory<ReportArgs, ReportResponse>> GetAll()
        {
            return new ICommandFactory<ReportArgs, ReportResponse>[] {
                        new SummaryScalePurchasesCommand(),
                        new TicketAdjustmentCommand(),
                        new CheckRegisterReportCommand(),
                        new GeneralLedgerPurchasesAndPaymentsCommand(),
                        new PurchasesByInventoryItemCommand(),
                        new CashierReport01SelectionCommand(),
                        new AgedPayablesCommand(),
                        new InventoryValuationCommand(),
                        new MTDInventoryWithRunningBalanceCommand(),
                        new TicketsByClosedDateCommand(),
                        new InvoiceSummaryCommand(),
                        new MtdShipmentsByInventoryCommand(),
                        new InventoryTrendsCommand(),
                        new VinReportCommand(),
                        new PurchasesByCommodityCommand(),
                        new InventoryPackStatusCommand(),
                        new WeightOnlyReportCommand(),
                        new VoidedTicketsCommand(),
                        new PurchaseAdjustmentsCommand(),
                        new ShimpentBrokerageProfitabilityCommand(),
                        new SummaryShipmentsByMaterialCommand(),
                        new ShipmentSummaryCommand(),
                        new TruckListCommand(),
                        new ContainerListCommand(),
                        new ContainerMovementHistoryCommand(),
                        new ContainerStatusCommand(),
                        new DriverComplianceCommand(),
                        new GovernmentReportInvalidRequiredFieldLogReportCommand(),
                        new CustomerRankingReportCommand(),
                        new ContractStatusReportCommand(),
                        new ShipmentProfitReportCommand(),
                        new InventoryAdjustmentsCommand(),
                        new ShipmentScaleOverrideCommand(),
                        new ClearedUnclearedPaymentsCommand(),
                        new ComparativePeriodicTotalsCommand(),
                        new FreightTicketItemsReportCommand(),
                        new BatchCheckTicketApprovalCommand(),
                        new CustomerSettlementsCommand(),
                        new PurchaseTaxReportCommand(),
                        new CustomerSpecialPricingCommand(),
                        new PurchaseVehicleCommand(),
                        new ShrunkUnshrunkPurchasesCommand(),
                        new CustomerActivityReportCommand(),
                        new TicketsHeldByDateCommand(),
                        new TicketsByInventoryPackCommand(),
                        new BuyingActivityCommand(),
                        new DetailedClosedDrawerCommand(),
                        new DrawerCloseoutCommand(),
                        new YardTransferCommand(),
                        new CommodityPriceListCommand(),
                        new CommodityListCommand(),
                        new AlphaCustomerCommand(),
                        new CustomerBusinessRelationshipCommand(),
                        new PurchasePriceOverridesCommand(),
                        new CustomerNameAddressCommand(),
                        new YardTransferInProgressCommand(),
                        new UserPositionCommand(),
                        new ShipmentRegisterCommand(),
                        new CustomerRewardPointsCommand(),
                        new MTDInventoryActivityReportCommand(),
                        new CommodityPriceChangeCommand(),
                        new CustomerShortListCommand(),
                        new InventoryPackHistoryCommand(),
                        new TicketsAwaitingApprovalCommand(),
                        new PurchaseOrderStatusCommand(),
                        new EZCashPaymentCommand(),
                        new IdentificationReportCommand(),
                        new PurchaseScaleWeightOverridesCommand(),
                        new VoidedItemsCommand(),
                        new GLSalesCommand(),
                        new YardTransferByMaterialCommand(),
                        new YardTransferInProgressByMaterialCommand(),
                        new StateByCountyOrZipCommand(),
                        new WeightVariancesByMillReportCommand(),
                        new ContractPositionByMaterialReportCommand(),
                        new LocalComputerScaleLogReportCommand(),
                        new TicketStatusCommand(),
                        new ServiceAgreementReportCommand(),
                        new DispatchServiceHistoryReportCommand(),
                        new TruckMileageReportCommand(),
                        new WorkOrderReportCommand(),
                        new DriverTripsReportCommand(),
                        new CommoditySpecialPriceCommand(),
                        new ClearChecksPreviewCommand(),
                        new DuplicateCustomerReportCommand(),
                    };
        }

        /// <summary>
        /// Looks up a command by CommandName without regard to case, then builds it with args. For
        /// example, "shipmentregister" and "SHIPMENTREGISTER" both resolve to the factory named
        /// "ShipmentRegister". An unknown name returns null. Args may be null and is passed to
        /// MakeCommand unchanged.
        /// </summary>
        public static ICommand<ReportResponse> GetByName(string name, ReportArgs args = null)
        {
            // An empty string is rejected here together with null, so a blank name never reaches
            // the scan.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The parameter 'name' cannot be null or empty.");
            }

            // Both sides are upper-cased with the current culture before comparing, so matching
            // follows that culture's casing rules.
            var cmdFactory = GetAll().FirstOrDefault(cmd => cmd.CommandName.ToUpper() == name.ToUpper());

            if (cmdFactory == null)
            {
                return null;
            }

            return cmdFactory.MakeCommand(args);
        }

        /// <summary>
        /// Looks up a command by exact Type equality against each factory's CommandType, so a base
        /// class or interface never matches. The concrete command class must be passed, e.g.
        /// typeof(ShipmentRegisterCommand).
        /// </summary>
        public static ICommand<ReportResponse> GetByType(Type type, ReportArgs args = null)
        {
            if (type == null)
            {
                throw new ArgumentException("The parameter 'type' cannot be null.");
            }

            var cmd = GetAll().FirstOrDefault(cmdFactory => cmdFactory.CommandType == type);

            if (cmd == null)
            {
                return null;
            }

            // The matched factory is not returned itself; MakeCommand produces a separate command
            // object bound to args.
            return cmd.MakeCommand(args);
        }
    }
}
