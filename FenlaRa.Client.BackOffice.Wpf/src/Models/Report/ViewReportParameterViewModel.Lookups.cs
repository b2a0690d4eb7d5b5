using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public partial class ViewReportParameterViewModel : ViewModel
    {
        /// <summary>
        /// Calls an inventory group lookup view.
        /// </summary>
        private void GetInventoryGroup()
        {
            var intentions = new ViewResultEventSinks();
            // The handler is attached before Controller.Action runs, so it is already in place
            // whenever the lookup view closes.
            intentions.ViewClosed += GetInventoryGroupResults;

            // Only the first parameter of this type is used. Any later duplicates are ignored for
            // both the options and the result.
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickInventoryGroup);
            // A missing parameter and a parameter with no options lead to the same call without
            // options. This lets the lookup decide what to list when nothing is restricted.
            if (param != null && param.AvailableOptions.Any())
            {
                // The report's available options go in as Options, so the lookup can work from the
                // list already on the report.
                Controller.Action(controller: "Shared",
                    action: "InventoryGroupLookup",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                // Without options, parameters is null rather than an empty object.
                Controller.Action(controller: "Shared",
                    action: "InventoryGroupLookup",
                    parameters: null,
                    intentions: intentions);
            }
        }

        /// <summary>
        /// sets the inventory group based on the results of the lookup view
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetInventoryGroupResults(object sender, ViewResultEventArgs args)
        {
            // The cast yields null if the lookup returned a different model type. That case, a
            // cancelled dialog and an unsuccessful one all leave the parameter unchanged.
            var viewModel = args.ViewResult.Model as InventoryGroupLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The selection is passed on keyed by parameter type. Each handler must use the same
            // type as its opener, or the choice lands on the wrong parameter.
            OnPropertyChanged(ReportParameterControlTypes.PickInventoryGroup, viewModel.SelectedInventoryGroups);
        }

        /// <summary>
        /// Calls a menu lookup view.
        /// </summary>
        private void GetMenu()
        {
            var intentions = new ViewResultEventSinks();
            // The result handler is wired first so the menu lookup's close is always caught.
            intentions.ViewClosed += GetMenuResults;

            // Only the first menu parameter is considered.
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickMenu);
            // Options are forwarded only when there is at least one. Otherwise the lookup gets
            // null parameters.
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "MenuLookup",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "MenuLookup",
                    parameters: null,
                    intentions: intentions);
            }
        }

        /// <summary>
        /// Gets the menu results of the menu lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetMenuResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as MenuLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // Nothing is written when the dialog is cancelled or not successful, so the earlier
            // menu choice stays.
            OnPropertyChanged(ReportParameterControlTypes.PickMenu, viewModel.SelectedMenu);
        }

        /// <summary>
        /// Calls an commodity lookup view.
        /// </summary>
        private void GetMultiCommodity()
        {
            var intentions = new ViewResultEventSinks();
            // The commodity result handler is subscribed before either lookup variant opens.
            intentions.ViewClosed += GetMultiCommodityClosed;

            // The consolidate-yard switch is found by type YesNo plus a case-insensitive name
            // match against "yesno consolidate yard". If no such parameter exists, or it exists
            // but is false, the per-yard branch below is taken. Renaming that parameter would
            // silently route every call to the per-yard lookup.
            var isYesNoConsolidateYard = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.YesNo && p.ParameterName.ToLowerInvariant() == "yesno consolidate yard");
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.MultiCommodityPicker);
            // A missing switch and an unchecked switch behave the same way. Only a present and
            // true YesNo parameter leads to the SingleCommodity lookup in the else branch.
            if (isYesNoConsolidateYard == null || !isYesNoConsolidateYard.BoolValue)
            {
                if (param != null && param.AvailableOptions.Any())
                {
                    // The per-yard lookup receives the _yards value as YardId. The report's
                    // options are added only when the matching parameter has at least one.
                    Controller.Action(controller: "Commodity",
                        action: "CommodityLookupMultiSelectAllYards",
                        parameters: new { YardId = _yards, Options = param.AvailableOptions },
                        intentions: intentions);
                }
                else
                {
                    Controller.Action(controller: "Commodity",
                        action: "CommodityLookupMultiSelectAllYards",
                        parameters: new { YardId = _yards },
                        intentions: intentions);
                }
            }
            else
            {
                if (param != null && param.AvailableOptions.Any())
                {
                    // With consolidation on, no YardId is sent and SingleCommodity is set instead.
                    // The action name also differs from the per-yard branch.
                    Controller.Action(controller: "Commodity",
                        action: "CommodityLookupMultiSelect",
                        parameters: new { SingleCommodity = true, Options = param.AvailableOptions },
                        intentions: intentions);
                }
                else
                {
                    Controller.Action(controller: "Commodity",
                        action: "CommodityLookupMultiSelect",
                        parameters: new { SingleCommodity = true },
                        intentions: intentions);
                }
            }
        }

        /// <summary>
        /// Gets the commodity results of the commodity lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetMultiCommodityClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CommodityLookupMultiSelectViewModel;
            // Cancelled or failed lookups return early, so the commodity parameter keeps its
            // previous selection.
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            OnPropertyChanged(ReportParameterControlTypes.MultiCommodityPicker, viewModel.SelectedCommodities);
        }

        /// <summary>
        /// Calls an inventory lookup view.
        /// </summary>
        private void GetMultiInventory()
        {
            var intentions = new ViewResultEventSinks();
            // The inventory result handler is subscribed before either lookup variant opens.
            intentions.ViewClosed += GetMultiInventoryClosed;

            // The switch is matched the same way as for commodities, so both lookups follow one
            // consolidate-yard parameter. Changing the name test in one method and not the other
            // would make them disagree.
            var isYesNoConsolidateYard = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.YesNo && p.ParameterName.ToLowerInvariant() == "yesno consolidate yard");
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.MultiInventoryPicker);
            if (isYesNoConsolidateYard == null || !isYesNoConsolidateYard.BoolValue)
            {
                if (param != null && param.AvailableOptions.Any())
                {
                    // Both inventory branches open the same InventoryMultiSelect action. Only the
                    // anonymous parameters differ: YardId with no consolidation, SingleInventory
                    // when it is on.
                    Controller.Action(controller: "Inventory",
                        action: "InventoryMultiSelect",
                        parameters: new { YardId = _yards, Options = param.AvailableOptions },
                        intentions: intentions);
                }
                else
                {
                    Controller.Action(controller: "Inventory",
                        action: "InventoryMultiSelect",
                        parameters: new { YardId = _yards },
                        intentions: intentions);
                }
            }
            else
            {
                if (param != null && param.AvailableOptions.Any())
                {
                    // With consolidation on, YardId is left out and SingleInventory is sent.
                    Controller.Action(controller: "Inventory",
                        action: "InventoryMultiSelect",
                        parameters: new { SingleInventory = true, Options = param.AvailableOptions },
                        intentions: intentions);
                }
                else
                {
                    Controller.Action(controller: "Inventory",
                        action: "InventoryMultiSelect",
                        parameters: new { SingleInventory = true },
                        intentions: intentions);
                }
            }
        }

        /// <summary>
        /// Gets the inventory results of the inventory lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetMultiInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryLookupMultiSelectViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The selected inventory goes to MultiInventoryPicker only on a successful,
            // non-cancelled close.
            OnPropertyChanged(ReportParameterControlTypes.MultiInventoryPicker, viewModel.SelectedInventory);
        }





        /// <summary>
        /// Calls an Certificate Type lookup view.
        /// </summary>
        private void GetCertificateTypes()
        {
            var intentions = new ViewResultEventSinks();
            // The certificate type handler is attached before the lookup opens.
            intentions.ViewClosed += GetCertificateTypesClosed;

            // The first PickCertificateType parameter supplies the options, if it has any.
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickCertificateType);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Certificate",
                    action: "LookupCertificateType",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Certificate",
                    action: "LookupCertificateType",
                    parameters: null,
                    intentions: intentions);
            }
        }

        /// <summary>
        /// Gets the certificate type results of the certificate type lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetCertificateTypesClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as LookupCertificateTypeViewModel;
            // Closed or cancelled lookups return early, so the certificate type parameter keeps
            // its previous selection.
            if (viewModel == null || !viewModel.Success) return;
            OnPropertyChanged(ReportParameterControlTypes.PickCertificateType, viewModel.SelectedCertificateTypeCollection);
        }





        /// <summary>
        /// Calls an PackStatus lookup view.
        /// </summary>
        private void GetPackStatus()
        {
            var intentions = new ViewResultEventSinks();
            // The pack status handler is attached before the lookup opens.
            intentions.ViewClosed += GetPackStatusResults;

            // The first PackStatusList parameter supplies the options. With none, the
            // lookup gets null parameters.
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PackStatusList);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "PackStatusLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "PackStatusLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }

        /// <summary>
        /// Gets the pack status results of the pack status lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetPackStatusResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as PackStatusLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The pack status selection is written only after a successful, non-cancelled close.
            OnPropertyChanged(ReportParameterControlTypes.PackStatusList, viewModel.SelectedPackStatus);
        }

        /// <summary>
        /// Calls a payment method lookup view.
        /// </summary>
        private void GetPaymentType()
        {
            var intentions = new ViewResultEventSinks();
            // The payment type handler is attached before the pay method lookup opens.
            intentions.ViewClosed += GetPaymentTypeResults;
            // The payment parameter is looked up by PickPaymentMethod. The handler below
            // writes back to that same type.
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickPaymentMethod);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "PayMethodLookup",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "PayMethodLookup",
                    parameters: null,
                    intentions: intentions);
            }
        }
        /// <summary>
        /// Gets the payment type results of the payment method lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetPaymentTypeResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as PayMethodLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // Nothing changes on cancel or failure.
            OnPropertyChanged(ReportParameterControlTypes.PickPaymentMethod, viewModel.SelectedPaymentType);
        }

        /// <summary>
        /// Gets the TransactionType results of the TransactionType lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetTransactionTypeResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as TransactionTypeLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The transaction type selection goes to PickTransactionType, the same type
            // GetTransactionTypes reads its options from.
            OnPropertyChanged(ReportParameterControlTypes.PickTransactionType, viewModel.SelectedTransactionTypes);
        }

        /// <summary>
        /// Calls a Transaction Type lookup view.
        /// </summary>
        private void GetTransactionTypes()
        {
            var intentions = new ViewResultEventSinks();
            // The transaction type handler is attached before the lookup opens.
            intentions.ViewClosed += GetTransactionTypeResults;
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickTransactionType);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "TransactionTypesLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "TransactionTypesLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }

        /// <summary>
        /// Calls a void type lookup view.
        /// </summary>
        private void GetVoidTypes()
        {
            var intentions = new ViewResultEventSinks();
            // The void type handler is attached before the lookup opens.
            intentions.ViewClosed += GetVoidTypeResults;
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickVoidType);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "VoidTypesLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "VoidTypesLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }
        /// <summary>
        /// Gets the VoidType results of the VoidType lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetVoidTypeResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as VoidTypeLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The void type selection is written only on a successful, non-cancelled close.
            OnPropertyChanged(ReportParameterControlTypes.PickVoidType, viewModel.SelectedVoidTypes);
        }

        /// <summary>
        /// Calls a container type lookup view.
        /// </summary>
        private void GetContainerTypes()
        {
            var intentions = new ViewResultEventSinks();
            // The container type handler is attached before the lookup opens.
            intentions.ViewClosed += GetContainerTypeResults;
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickContainerType);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "ContainerTypesLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "ContainerTypesLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }
        /// <summary>
        /// Gets the ContainerType results of the ContainerType lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetContainerTypeResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as ContainerTypeLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The container type selection is written only on a successful, non-cancelled close.
            OnPropertyChanged(ReportParameterControlTypes.PickContainerType, viewModel.SelectedContainerTypes);
        }

        /// <summary>
        /// Calls a Truck lookup view.
        /// </summary>
        private void GetTrucks()
        {
            var intentions = new ViewResultEventSinks();
            // The truck handler is attached before the lookup opens.
            intentions.ViewClosed += GetTruckResults;
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickTruck);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "TruckLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "TruckLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }
        /// <summary>
        /// Gets the Truck results of the Truck lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetTruckResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as TruckLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The truck selection goes back to PickTruck only on success.
            OnPropertyChanged(ReportParameterControlTypes.PickTruck, viewModel.SelectedTrucks);
        }

        /// <summary>
        /// Calls a Truck status lookup view.
        /// </summary>
        private void GetTruckStatuses()
        {
            var intentions = new ViewResultEventSinks();
            // The truck status handler is attached before the lookup opens.
            intentions.ViewClosed += GetTruckStatusResults;
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickTruckStatus);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "TruckStatusLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "TruckStatusLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }
        /// <summary>
        /// Gets the Truck status results of the Truck status lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetTruckStatusResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as TruckStatusLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The truck status selection goes back to PickTruckStatus only on success.
            OnPropertyChanged(ReportParameterControlTypes.PickTruckStatus, viewModel.SelectedTruckStatuses);
        }
        
        /// <summary>
        /// Calls a Truck Type lookup view.
        /// </summary>
        private void GetTruckTypes()
        {
            var intentions = new ViewResultEventSinks();
            // The truck type handler is attached before the lookup opens.
            intentions.ViewClosed += GetTruckTypeResults;
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickTruckType);
            if (param != null && param.AvailableOptions.Any())
            {
                Controller.Action(controller: "Shared",
                    action: "TruckTypeLookupMultiSelect",
                    parameters: new { Options = param.AvailableOptions },
                    intentions: intentions);
            }
            else
            {
                Controller.Action(controller: "Shared",
                    action: "TruckTypeLookupMultiSelect",
                    parameters: null,
                    intentions: intentions);
            }
        }
        /// <summary>
        /// Gets the Truck Type results of the Truck Type lookup view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void GetTruckTypeResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as TruckTypeLookupViewModel;
            if (viewModel == null || viewModel.IsCancel || !viewModel.Success) return;
            // The truck type selection goes back to PickTruckType only on success.
            OnPropertyChanged(ReportParameterControlTypes.PickTruckType, viewModel.SelectedTruckTypes);
        }
    }
}
