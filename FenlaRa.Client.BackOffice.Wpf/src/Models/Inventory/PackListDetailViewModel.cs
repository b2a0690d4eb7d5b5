/*
 * Shows the packs of one inventory for the current inventory month, grouped into six
 * process-status rows that each carry a net-weight total. The constructor stores the inventory id
 * and display unit, attaches ItemsFilter to the Items view and starts LoadData. LoadData fetches
 * the packs through the back-office service, converts their weights to the display unit and hands
 * them to Items. It then calls CalculateTotals, which sums the row weights and calls
 * LoadProcessStatusList to build the rows and select the first one. Choosing a row refreshes Items
 * so ItemsFilter shows only that row's packs, and the preview action opens a pack-history report
 * for the inventory and, if one is chosen, the selected pack.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Pack detail screen for one inventory; all data arrives from the asynchronous LoadData
    /// started in the constructor, so the bound properties are empty or zero until its callback
    /// runs.
    /// </summary>
    public class PackListDetailViewModel : InventoryModel
    {
        /// <summary>
        /// Row chosen in the status list; ItemsFilter reads it to decide which packs Items shows.
        /// </summary>
        private PackProcessDataModel _selectedPackStatus;
        /// <summary>
        /// Pack chosen in the pack grid; PreviewHistory adds its tag number to the report
        /// parameters when it is set.
        /// </summary>
        private PackDataViewModel _selectedPack;
        /// <summary>
        /// Name of a ConversionWeight member; every pack weight is converted to this unit, and
        /// Enum.Parse throws if the name does not match a member.
        /// </summary>
        private string _currentUnit;
        /// <summary>
        /// Inventory whose packs are loaded; Guid.Empty makes PreviewHistory do nothing.
        /// </summary>
        private Guid _inventoryId;
        /// <summary>
        /// Receives the six status rows from LoadProcessStatusList; it is added to and never
        /// cleared, which is sound because that method runs once per load.
        /// </summary>
        private ObservableCollection<PackProcessDataModel> _packStatusCollection = new ObservableCollection<PackProcessDataModel>();
        /// <summary>
        /// Packs kept after LoadData's unit check; LoadData replaces this list and makes it the
        /// source of Items.
        /// </summary>
        private List<PackDataViewModel> _packList = new List<PackDataViewModel>();

        public PackListDetailViewModel(Guid inventoryId, string unit)
        {
            _inventoryId = inventoryId;
            _currentUnit = unit;
            Items = new CollectionViewSource();
            Items.Filter += ItemsFilter;

            // Starts the load before the actions are added; the results come back later through
            // the AsyncWorker callback.
            LoadData();

            // Each caption comes from TextOptions by binding code; First throws if no entry has
            // that code, which would stop the constructor.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.FULLSIZE_TELERIK_REPORTS)).Text, false, (a, o) => PreviewHistory(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Preview"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Button_Close)).Text, false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
        }

        #region Binding Source

        /// <summary>
        /// Each Display property looks up its label text on every read, so a missing binding code
        /// throws when the view binds to it.
        /// </summary>
        public string ViewTitle { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.PACK_PROCESS_STATUS)).Text; } }
        public string StatusDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Status)).Text; } }
        public string PackTypeDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Pack)).Text; } }
        public string DescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Description)).Text; } }
        public string TagNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Tag)).Text; } }
        public string ProcessedDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.PROCESSED)).Text; } }
        public string SoldDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.SOLD)).Text; } }
        public string VoidDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.VoidDate)).Text; } }
        public string GrossDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Gross)).Text; } }
        public string TareDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Tare)).Text; } }
        public string QuantityDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Quantity)).Text; } }
        public string NetDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Net)).Text; } }
        public string LocationDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Location)).Text; } }
        public string RowDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Row)).Text; } }
        public string BeginningDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.BEGINNING)).Text; } }
        public string PurchasedDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.PURCHASED)).Text; } }
        public string ShippedDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Shipped)).Text; } }
        public string AvailableDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Available)).Text; } }
        public string CodeDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Code)).Text; } }
        public string CurrentInventoryMonthDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.current_inventory_month)).Text; } }
        public string InventoryCode { get; set; }
        public string PrintDescription { get; set; }

        public ObservableCollection<PackProcessDataModel> PackStatusCollection
        {
            get { return _packStatusCollection; }
            set { _packStatusCollection = value; }
        }
        /// <summary>
        /// Setting a row re-runs ItemsFilter over every pack through Items.View.Refresh.
        /// </summary>
        public PackProcessDataModel SelectedPackStatus
        {
            get { return _selectedPackStatus; }
            set
            {
                _selectedPackStatus = value;
                if (_selectedPackStatus == null)
                {
                    // A null selection returns before the refresh and the change notice, so the
                    // grid keeps the packs of the previous row.
                    return;
                }
                Items.View.Refresh();
                NotifyChanged("SelectedPackStatus");
            }
        }
        public PackDataViewModel SelectedPack
        {
            get { return _selectedPack; }
            set
            {
                _selectedPack = value;

                // Lets the view actions re-evaluate whether they can run, since the preview report
                // depends on the selected pack.
                InvalidateAllActions();
            }
        }
        /// <summary>
        /// Filtered view over PackList; its filter is ItemsFilter and its source is set once the
        /// packs are loaded.
        /// </summary>
        public CollectionViewSource Items { get; set; }

        public List<PackDataViewModel> PackList
        {
            get { return _packList; }
            set { _packList = value; }
        }


        /// <summary>
        /// Rounds to one decimal and then formats with no decimals; for example 1234.56 becomes
        /// 1234.6 and then "1235". The other weight Display properties follow the same pattern.
        /// </summary>
        public string BeginningNetWeightDisplay
        {
            get
            {
                return string.Format("{0:0}", (Math.Round(BeginningNetWeight, 1)));
            }
        }
        /// <summary>
        /// Set only by CalculateTotals with no change notice; the view learns of it through the
        /// NotifyChanged("") at the end of LoadData.
        /// </summary>
        public decimal BeginningNetWeight { get; set; }

        public string PurchasedNetWeightDisplay
        {
            get
            {
                return string.Format("{0:0}", (Math.Round(PurchasedNetWeight, 1)));
            }
        }
        public decimal PurchasedNetWeight { get; set; }

        public string ProcessedNetWeightDisplay
        {
            get
            {
                return string.Format("{0:0}", (Math.Round(ProcessedNetWeight, 1)));
            }
        }
        public decimal ProcessedNetWeight { get; set; }

        public string ShippedNetWeightDisplay
        {
            get
            {
                return string.Format("{0:0}", (Math.Round(ShippedNetWeight, 1)));
            }
        }
        public decimal ShippedNetWeight { get; set; }

        public string TransferNetWeightDisplay
        {
            get
            {
                return string.Format("{0:0}", (Math.Round(TransferNetWeight, 1)));
            }
        }
        public decimal TransferNetWeight { get; set; }

        public string AvailableNetWeightDisplay
        {
            get
            {
                return string.Format("{0:0}", (Math.Round(AvailableNetWeight, 1)));
            }
        }
        public decimal AvailableNetWeight { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Decides for each pack whether it belongs to the selected status row; it is called for
        /// every item whenever Items.View refreshes.
        /// </summary>
        private void ItemsFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
            {
                // Returning here leaves Accepted at its default of true.
                return;
            }

            var item = (PackDataViewModel)e.Item;

            if (SelectedPackStatus == null)
            {
                // With no row selected, every pack is hidden.
                e.Accepted = false;
                return;
            }

            // Each case tests one status against CurrentInventoryDateTime or the pack status.
            // Beginning takes closed or void packs closed on or before that date. Processed takes
            // packs closed on or after it that are not sold. Available takes closed packs whatever
            // their date. A status without a case leaves Accepted at true.
            switch (SelectedPackStatus.ProcessStatus)
            {
                case PackProcessStatus.Beginning:
                    e.Accepted = ((item.PackStatus == Service.Contracts.BackOffice.PackStatus.Closed || item.PackStatus == Service.Contracts.BackOffice.PackStatus.Void) && (item.DateClosed.HasValue && item.DateClosed <= CurrentInventoryDateTime));
                    break;
                case PackProcessStatus.Purchased:
                    e.Accepted = item.Purchased;
                    break;
                case PackProcessStatus.Processed:
                    e.Accepted = ((item.DateClosed.HasValue && item.DateClosed >= CurrentInventoryDateTime) && (item.PackStatus != Service.Contracts.BackOffice.PackStatus.Sold));
                    break;
                case PackProcessStatus.Available:
                    e.Accepted = item.PackStatus == Service.Contracts.BackOffice.PackStatus.Closed;
                    break;
                case PackProcessStatus.Shipped:
                    e.Accepted = item.PackStatus == Service.Contracts.BackOffice.PackStatus.Shipped;
                    break;
                case PackProcessStatus.Transferred:
                    e.Accepted = item.PackStatus == Service.Contracts.BackOffice.PackStatus.Transferred;
                    break;
            }

            NotifyChanged("Items");
        }

        private void PreviewHistory()
        {
            // Without an inventory there is nothing to filter the report by, so no preview opens.
            if (_inventoryId == Guid.Empty)
            {
                return;
            }
            // Looks up the report by its internal name and previews it by that report's id.
            var reportid = Helper.LoadInternalReport("InventoryPackHistory").ReportId;
            // The date range runs from the start of the current inventory month to now, limited to
            // the current yard and to this inventory only.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel {ParameterName = "StartDate", DateValue = CurrentInventoryDateTime, IsFilter = true,ParameterType = Service.Contracts.BackOffice.ReportParameterControlTypes.DateTimeMin},
                new ReportParameterViewModel {ParameterName = "EndDate", DateValue = DateTime.Now, IsFilter = true,ParameterType = Service.Contracts.BackOffice.ReportParameterControlTypes.DateTimeMax},
                new ReportParameterViewModel {ParameterName = "CurrentYard", GuidValue = YardOptions.YardId, IsFilter = true,ParameterType = Service.Contracts.BackOffice.ReportParameterControlTypes.Yard},
                new ReportParameterViewModel {ParameterName = "InventoryList", AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>() {new ReportParameterOptionViewModel { GuidValue = _inventoryId} }, IsFilter = true,ParameterType = Service.Contracts.BackOffice.ReportParameterControlTypes.Inventory}
            };
            // With a pack selected the report narrows to its tag number, otherwise it covers every
            // pack of the inventory.
            if (SelectedPack != null)
            {
                parameters.Add(new ReportParameterViewModel { ParameterName = "PackNumber", TextValue = SelectedPack.TagNumber.ToString(), IsFilter = true,ParameterType = Service.Contracts.BackOffice.ReportParameterControlTypes.TextType});
            }

            Helper.PreviewReportById(reportid, parameters);
        }

        private static GetPacksByInventoryIdAndMonthResponse GetPacksByInventoryIdAndMonth(GetPacksByInventoryIdAndMonthRequest request)
        {
            // A call result that is not a GetPacksByInventoryIdAndMonthResponse also counts as
            // null here.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPacksByInventoryIdAndMonth(request)) as GetPacksByInventoryIdAndMonthResponse;
            if (response == null)
            {
                // Lets LoadData read Success and FailureInformation from a populated response
                // instead of a null one.
                response = ServiceHelper.PopulateNullResponse<GetPacksByInventoryIdAndMonthResponse>();
            }

            return response;
        }

        private void LoadData()
        {
            // Clears the current list at once; the callback later replaces it with a new list.
            PackList.Clear();
            AsyncWorker.Execute(() =>
            {
                // Packs are requested for this inventory starting at the current inventory month.
                var request = new GetPacksByInventoryIdAndMonthRequest()
                {
                    InventoryId = _inventoryId,
                    StartDate = CurrentInventoryDateTime
                };
                return GetPacksByInventoryIdAndMonth(request);
            }, (response) =>
            {
                if (response.Success)
                {
                    PackList = new List<PackDataViewModel>();
                    foreach (var pack in response.Packs)
                    {
                        var packData = new PackDataViewModel();

                        Mapper.Map(pack, packData);

                        // Packs with no unit of measure are skipped entirely, so they appear in no
                        // row, total or grid; every pack in PackList therefore has a non-empty
                        // unit, which CalculateTotals relies on.
                        if (!string.IsNullOrEmpty(packData.UnitOfMeasure))
                        {
                            var packUnit =
                                (ConversionWeight)
                                    Enum.Parse(typeof(ConversionWeight), packData.UnitOfMeasure);
                            var desiredUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);

                            // Gross and tare are converted separately and net is recomputed as
                            // their difference instead of converting the mapped net. For example,
                            // gross 1200 and tare 200 after conversion give net 1000.
                            packData.GrossWeight = UnitConverter.ConvertToUnit(packData.GrossWeight, packUnit,
                                desiredUnit, false);
                            packData.TareWeight = UnitConverter.ConvertToUnit(packData.TareWeight, packUnit,
                                desiredUnit, false);
                            packData.NetWeight = packData.GrossWeight - packData.TareWeight;

                            PackList.Add(packData);
                        }
                    }
                    // Source is assigned before CalculateTotals, whose last step selects a row and
                    // refreshes Items.View, so the view is already over the loaded packs at that
                    // point.
                    Items.Source = PackList;
                    // Name and code shown for printing come from the first pack; with no packs
                    // they keep their earlier values.
                    var packDetail = PackList.FirstOrDefault();
                    if (packDetail != null)
                    {
                        PrintDescription = packDetail.InventoryName;
                        InventoryCode = packDetail.InventoryCode;
                    }

                    CalculateTotals();
                    // The totals and Display strings were set without notices, so a single
                    // empty-name notice asks bindings to reread every property.
                    NotifyChanged("");
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Sums net weight per status row over PackList; each weight is passed through
        /// UnitConverter from the pack's UnitOfMeasure to _currentUnit before it is added.
        /// </summary>
        private void CalculateTotals()
        {
            decimal beginningWgt = 0;
            decimal purchaseWgt = 0;
            decimal processWgt = 0;
            decimal shippedWgt = 0;
            decimal transferWgt = 0;
            decimal availableWgt = 0;

            // The buckets overlap. For example, a purchased Closed pack of net 100 that closed
            // after CurrentInventoryDateTime adds 100 to processed, purchased and available.
            foreach (var pack in PackList)
            {
                // A pack closed exactly at CurrentInventoryDateTime satisfies both this test and
                // the beginning test below, so it counts in both.
                if ((pack.DateClosed.HasValue && pack.DateClosed >= CurrentInventoryDateTime))
                {
                    var packUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pack.UnitOfMeasure);
                    var desiredUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);
                    processWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit, desiredUnit, false);

                }
                if (pack.Purchased)
                {
                    var packUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pack.UnitOfMeasure);
                    var desiredUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);
                    purchaseWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit, desiredUnit, false);

                }

                switch (pack.PackStatus)
                {
                    case PackStatus.Shipped:
                        var packUnit1 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pack.UnitOfMeasure);
                        var desiredUnit1 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);
                        shippedWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit1, desiredUnit1, false);
                        break;
                    case PackStatus.Transferred:
                        var packUnit2 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pack.UnitOfMeasure);
                        var desiredUnit2 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);
                        transferWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit2, desiredUnit2, false);
                        break;
                    // Closed packs always count as available, and they also count toward beginning
                    // when they closed on or before the current inventory date.
                    case PackStatus.Closed:
                        var packUnit3 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pack.UnitOfMeasure);
                        var desiredUnit3 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);
                        availableWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit3, desiredUnit3, false);
                        if (pack.DateClosed.HasValue && pack.DateClosed <= CurrentInventoryDateTime)
                        {
                            beginningWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit3, desiredUnit3, false);
                        }
                        break;
                    // Void packs add weight only to the beginning total, and only when they closed
                    // on or before the current inventory date.
                    case PackStatus.Void:
                        if (pack.DateClosed.HasValue && pack.DateClosed <= CurrentInventoryDateTime)
                        {
                            var packUnit4 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), pack.UnitOfMeasure);
                            var desiredUnit4 = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), _currentUnit);
                            beginningWgt += UnitConverter.ConvertToUnit(pack.NetWeight, packUnit4, desiredUnit4, false);
                        }
                        break;
                }
            }

            // The totals are assigned together after the loop, before the rows that copy their
            // Display strings are built.
            PurchasedNetWeight = purchaseWgt;
            ProcessedNetWeight = processWgt;
            ShippedNetWeight = shippedWgt;
            TransferNetWeight = transferWgt;
            AvailableNetWeight = availableWgt;
            BeginningNetWeight = beginningWgt;

            // Must come after the assignments above, because each row captures its Display string
            // at creation and does not follow later changes.
            LoadProcessStatusList();
        }

        private void LoadProcessStatusList()
        {
            // Rows are added in this order, so Beginning is the first and is the default
            // selection.
            PackStatusCollection.Add(new PackProcessDataModel
            {
                ProcessStatus = PackProcessStatus.Beginning,
                NetWeight = BeginningNetWeightDisplay
            });
            PackStatusCollection.Add(new PackProcessDataModel
            {
                ProcessStatus = PackProcessStatus.Purchased,
                NetWeight = PurchasedNetWeightDisplay
            });
            PackStatusCollection.Add(new PackProcessDataModel
            {
                ProcessStatus = PackProcessStatus.Processed,
                NetWeight = ProcessedNetWeightDisplay
            });
            PackStatusCollection.Add(new PackProcessDataModel
            {
                ProcessStatus = PackProcessStatus.Shipped,
                NetWeight = ShippedNetWeightDisplay
            });
            PackStatusCollection.Add(new PackProcessDataModel
            {
                ProcessStatus = PackProcessStatus.Transferred,
                NetWeight = TransferNetWeightDisplay
            });
            PackStatusCollection.Add(new PackProcessDataModel
            {
                ProcessStatus = PackProcessStatus.Available,
                NetWeight = AvailableNetWeightDisplay
            });
            // Goes through the SelectedPackStatus setter, which refreshes Items so the grid first
            // shows the Beginning packs.
            SelectedPackStatus = PackStatusCollection.FirstOrDefault();
        }
        #endregion
    }
}
