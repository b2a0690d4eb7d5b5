/*
 * Backs the summary page of a transfer wizard, which shows the items being transferred and their
 * cost and weight, and then saves the transfer as shipped or held. The constructor takes the
 * transfer and its pack list from the shared wizard info model. Refresh runs first: it chooses
 * which cost column is shown and, for pack-list truck shipments, copies the converted pack weights
 * onto the transfer items. Next, IsValid checks the shipment net weight. Update then runs the
 * tolerance check and, if that passes, prunes unpacked items, stamps the status and sends the
 * transfer to the back-office service. The many label properties supply localized text from the
 * shared text options list.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    /// Summary page of the transfer wizard. It is never skippable, and it is the page that writes
    /// the transfer to the service.
    /// </summary>
    public class TransferWizardSummaryViewModel : TransferWizardPageViewModelBase
    {
        /// <summary>
        /// Transfer and PackList are the same objects the other wizard pages hold through info, so
        /// changes made here are seen by them. The page starts in "close" mode, with the plain cost
        /// column shown and the freight-factored cost column hidden until Refresh decides
        /// otherwise.
        /// </summary>
        public TransferWizardSummaryViewModel(TransferWizardInfoDataModel info)
            : base(info)
        {
            Transfer = info.Transfer;
            PackList = info.PackList;
            CloseTransfer = true;
            CostVisibility = Visibility.Visible;
            FreightCostVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// _closeTransfer and _holdTransfer are kept as opposites by the two setters below. Each
        /// setter writes the other's backing field directly instead of going through its property.
        /// </summary>
        private bool _closeTransfer;
        private Visibility _costVisibility;
        private Visibility _freightCostVisibility;
        private bool _holdTransfer;
        private TransferPackListHeadDataModel _packList;

        /// <summary>
        /// Shown only when freight is factored into cost; Refresh always sets it to the opposite of
        /// CostVisibility.
        /// </summary>
        public Visibility FreightCostVisibility
        {
            get { return _freightCostVisibility; }
            set
            {
                _freightCostVisibility = value;
                NotifyChanged("FreightCostVisibility");
            }
        }

        public Visibility CostVisibility
        {
            get { return _costVisibility; }
            set
            {
                _costVisibility = value;
                NotifyChanged("CostVisibility");
            }
        }

        public ViewAction HoldCmd { get; set; }

        public ViewAction ShipCmd { get; set; }

        public ViewAction GrossWeightCmd { get; set; }

        public ViewAction TareWeightCmd { get; set; }

        public TransferPackListHeadDataModel PackList
        {
            get { return _packList; }
            set
            {
                _packList = value;
                NotifyChanged("PackList");
            }
        }

        /// <summary>
        /// Set once in the constructor. Most members below dereference it without a null check, so
        /// the page assumes a transfer is always present.
        /// </summary>
        public TransferSentHeadDataModel Transfer { get; set; }

        /// <summary>
        /// Built again on every read. For a pack-list truck shipment it returns a new grouped
        /// collection. For other types it returns the transfer's own item collection. With no
        /// transfer it returns an empty collection. Views re-read it when Refresh or
        /// UpdatePackListItemsFromLoad raises the SummaryItems change.
        /// </summary>
        public ObservableCollection<TransferSentItemDataModel> SummaryItems
        {
            get
            {
                return Transfer != null ? (Transfer.ShipmentType == ContractShipmentType.PackListTruck
                    ? GroupedItems()
                    : Transfer.Items) : new ObservableCollection<TransferSentItemDataModel>();
            }
        }

        /// <summary>
        /// Setting this also sets the hold flag to its opposite. UpdateTransfer uses it to choose
        /// Shipped or Held, PreSave uses it to decide whether to run the tolerance check, and
        /// GetDate uses it to decide whether to ask for a date.
        /// </summary>
        public bool CloseTransfer
        {
            get { return _closeTransfer; }
            set
            {
                _closeTransfer = value;
                _holdTransfer = !value;
                NotifyChanged("CloseTransfer");
            }
        }

        /// <summary>
        /// Opposite of CloseTransfer. Only the HoldTransfer change is raised here, even though the
        /// close flag changes too.
        /// </summary>
        public bool HoldTransfer
        {
            get { return _holdTransfer; }
            set
            {
                _holdTransfer = value;
                _closeTransfer = !value;
                NotifyChanged("HoldTransfer");
            }
        }

        /// <summary>
        /// Each label property looks up the entry for its binding code in TextOptions.TextList
        /// using First. If the list has no entry for that code, reading the property throws
        /// InvalidOperationException.
        /// </summary>
        public string CostNoFreightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LoadCost524).Text; }
        }

        public string FreightRateDisplay
        {
            get
            {
                // The current culture's currency symbol is added after the label, for example
                // "Rate $" under a US culture.
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CarrierRate).Text + " " +
                       CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            }
        }

        public string ItemsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text; }
        }

        public string DestinationYardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DestinationYard).Text; }
        }

        public string TransferFinishedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferFinished).Text; }
        }

        public string CostDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cost).Text; }
        }

        public string UnitsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text; }
        }

        public string ShipmentNumberDisplay
        {
            // The label is followed by " #" so it can sit directly before the number.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text + " #"; }
        }

        public string VehicleNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VehicleNumber).Text; }
        }

        public string NameDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Name).Text; }
        }

        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string Address1Display
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Address1).Text; }
        }

        public string TransferDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Transfer).Text; }
        }

        public string TransferInfoDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferInformation).Text; }
        }

        public string TransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferNumber).Text; }
        }

        public string TransferDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferDate).Text; }
        }

        public string ShipWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipWeight).Text; }
        }

        public string CompanyDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text; }
        }

        public string CityDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text; }
        }

        public string StateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text; }
        }

        public string ZipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text; }
        }

        public string CityStateZipDisplay
        {
            // Joins the three separate labels with single spaces, so it fails if any one of the
            // three codes is missing.
            get { return CityDisplay + " " + StateDisplay + " " + ZipDisplay; }
        }

        public string CountryDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Country).Text; }
        }

        public string OrderNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text; }
        }

        public string ContactDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contact).Text; }
        }

        public string ShipViaDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipVia).Text; }
        }

        public string FreightOnBoardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightOnBoard).Text; }
        }

        public string CarrierDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Carrier).Text; }
        }

        public string BillOfLadingDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLading).Text; }
        }

        public string FreightTermsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightTerms).Text; }
        }

        public string InvoiceOnMillDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnMill).Text; }
        }

        public string InvoiceOnShipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnShip).Text; }
        }

        public string ShipmentsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipments).Text; }
        }

        public string ShipLooseDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipLoose).Text; }
        }

        public string ShipPackedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipPacked).Text; }
        }

        public string InventoryTagsPrintDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryTagsPrint).Text; }
        }

        public string ItemDescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ItemDescription).Text; }
        }

        public string TagDescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagDescription).Text; }
        }

        public string TransferDescriptionDisplay
        {
            // Uses the same Description code as DescriptionDisplay, so both labels always show the
            // same text.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string MaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; }
        }

        public string PriceDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Price).Text; }
        }

        public string WeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text; }
        }

        public string ExtendedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Extended).Text; }
        }

        public string OverallValueDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OverallValue).Text; }
        }

        public string UnitOfMeasureDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasure).Text; }
        }

        public string UnitOfMeasureAbbreviationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text; }
        }

        public string ShipDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipDate).Text; }
        }

        public string ShipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ship).Text; }
        }

        public string HoldDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Hold).Text; }
        }

        public string ShipmentStatusPromptDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentStatusPrompt).Text; }
        }

        public string GrossDisplay
        {
            // Puts the Shipment label before the gross label. TareDisplay and NetDisplay are built
            // the same way, with the tare and net codes.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross514).Text; }
        }

        public string TareDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare515).Text; }
        }

        public string NetDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Net516).Text; }
        }

        public string ShipmentListDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentList).Text; }
        }

        public string SellCustomersDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Customers).Text; }
        }

        public string CustomerNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerNumber).Text; }
        }

        public string BillToCompanyDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillToCompany).Text; }
        }

        public string BillToDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillTo).Text; }
        }

        public string ShipToDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipTo).Text; }
        }

        public string SealDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Seal).Text; }
        }

        public string DriverDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Driver).Text; }
        }

        public string BookingNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + " #"; }
        }

        public string ShipFromDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipFrom).Text; }
        }

        public string ShipmentDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text; }
        }

        public string ShipmentTypeDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentType).Text; }
        }

        public string PaymentTermsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PaymentTerms).Text; }
        }

        public string ShipmentMaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentMaterial).Text; }
        }

        public string ShipmentMaterial
        {
            get
            {
                // When the shipment type is anything other than PackList, the result is the
                // pack-list label plus the pack list number, so PackList must not be null. When
                // the type is PackList, the result is the first item's description, which throws
                // if the transfer has no items.
                return Transfer.ShipmentType != ContractShipmentType.PackList
                    ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackList).Text + " # " + PackList.PackListNumber
                    : Transfer.Items.First().Description;
            }
        }

        public string ItemsGrossDisplay
        {
            // Same pattern as GrossDisplay, but with the Items label in front instead of the
            // Shipment label.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross514).Text; }
        }

        public string ItemsTareDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare515).Text; }
        }

        public string ItemsNetDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Net516).Text; }
        }

        public string ScaleWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScaleWeight).Text; }
        }

        public string ShipmentWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentWeight).Text; }
        }

        /// <summary>
        /// Tells the wizard base class that this page is the summary page.
        /// </summary>
        public override WizardPageType PageType
        {
            get { return WizardPageType.Summary; }
        }

        /// <summary>
        /// Taken straight from the transfer, so it follows any change to Transfer.ShipmentType.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType
        {
            get { return Transfer.ShipmentType; }
        }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Summary).Text; }
        }

        public override long TransferNumber
        {
            get { return Transfer.TransferNumber; }
        }

        /// <summary>
        /// A zero net weight asks the user to confirm. isValid becomes true only if the callback
        /// runs with a Yes result, so No and Cancel both leave it false. A negative net weight
        /// shows a warning and always fails. A positive net weight passes without any prompt.
        /// </summary>
        internal override bool IsValid()
        {
            var isValid = false;
            if (Transfer.NetWeight == decimal.Zero)
                Classes.Helpers.MessageBoxHelper.Show(
                    Helper.GetTextOptionsText(TextBindingName.ShipmentNetWeightZeroAreYouSure),
                    Helper.GetTextOptionsText(TextBindingName.Verification), MessageBoxButtons.YesNoCancel,
                    MessageBoxImages.Question, r => isValid = r.ModelMessageBox.Result == MessageBoxResults.Yes,
                    15, null, null, DispatcherPriority.ApplicationIdle);
            else if (Transfer.NetWeight < decimal.Zero)
                Classes.Helpers.MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ShipmentNetWeightNEGATIVE), "",
                    MessageBoxButtons.OK, MessageBoxImages.Warning, null, 15, null, null, DispatcherPriority.ApplicationIdle);
            else
                isValid = true;

            return isValid;
        }

        /// <summary>
        /// The summary page can never be skipped.
        /// </summary>
        internal override bool CanSkip()
        {
            return false;
        }

        /// <summary>
        /// Uses short-circuit order: if PreSave fails, for example because the tolerance is not
        /// met, UpdateTransfer is never called and nothing is sent to the service.
        /// </summary>
        internal override bool Update()
        {
            return PreSave() && UpdateTransfer();
        }

        internal override void Refresh()
        {
            // When freight is factored into cost, the factored cost is recalculated and the two
            // cost columns swap. Otherwise the plain cost column is restored.
            if (Transfer.FactorFreightChargeInCost)
            {
                Transfer.UpdateFreightFactoredCost();
                CostVisibility = Visibility.Collapsed;
                FreightCostVisibility = Visibility.Visible;
            }
            else
            {
                FreightCostVisibility = Visibility.Collapsed;
                CostVisibility = Visibility.Visible;
            }
            // Only pack-list truck shipments take their weights from the pack list. Other types
            // just ask the view to re-read SummaryItems.
            if (Transfer.ShipmentType == ContractShipmentType.PackListTruck)
                UpdatePackListItemsFromLoad();
            else
                NotifyChanged("SummaryItems");
        }

        /// <summary>
        /// Copies each pack item's weights onto its matching transfer item, converted into the
        /// transfer's unit of measure. After that, it rebuilds the transfer's item totals from the
        /// pack list.
        /// </summary>
        private void UpdatePackListItemsFromLoad()
        {
            foreach (var packItem in PackList.Items)
            {
                // Matches first on the transfer item id stored on the pack item. If that fails, it
                // falls back to inventory id, which takes the first transfer item of that
                // inventory. Pack items with no match are skipped here.
                var item = Transfer.Items.FirstOrDefault(itm => itm.Id == packItem.TransferSentItemId) ??
                           Transfer.Items.FirstOrDefault(itm => itm.InventoryId == packItem.InventoryId);
                if (item == null) continue;
                // The visitor fills ConvertedGross and ConvertedTare on PackInfo by converting
                // from the pack's own unit of measure into the transfer's unit. This must run
                // before those values are read on the next lines.
                packItem.PackInfo.Accept(new WeightConversionVisitor(packItem.PackInfo.UnitOfMeasure,
                    Transfer.UnitOfMeasure));
                item.GrossWeight = packItem.PackInfo.ConvertedGross;
                item.TareWeight = packItem.PackInfo.ConvertedTare;
                // Net is recomputed from the converted values; for example, gross 1200 and tare
                // 200 give a net of 1000.
                item.NetWeight = item.GrossWeight - item.TareWeight;
            }
            // The totals are summed over every pack item, including any that matched no transfer
            // item in the loop above, so they can differ from the sum of the item rows.
            Transfer.ItemGrossWeight = PackList.Items.Sum(pk => pk.PackInfo.ConvertedGross);
            Transfer.ItemTareWeight = PackList.Items.Sum(pk => pk.PackInfo.ConvertedTare);
            Transfer.ItemNetWeight = Transfer.ItemGrossWeight - Transfer.ItemTareWeight;
            // Links the transfer to this pack list so the saved transfer records which pack list
            // its weights came from.
            Transfer.TransferPackListHeadId = PackList.Id;
            NotifyChanged("SummaryItems");
        }

        /// <summary>
        /// Gives one summary row per inventory id. The row takes the code, description and unit
        /// from the group's first item and sums the cost and the three weights across the group.
        /// </summary>
        private ObservableCollection<TransferSentItemDataModel> GroupedItems()
        {
            // A PackList shipment returns the transfer's own items without grouping. SummaryItems
            // only calls this method for PackListTruck shipments.
            if (Transfer.ShipmentType == ContractShipmentType.PackList) return Transfer.Items;
            var groups = new ObservableCollection<TransferSentItemDataModel>();
            foreach (var itm in Transfer.Items.GroupBy(inv => inv.InventoryId).Select(
                gp =>
                    new
                    {
                        gp.Key,
                        gp.First().InventoryCode,
                        gp.First().Description,
                        Cost = gp.Sum(itm => itm.Cost),
                        CostDisplay = string.Format("{0:0.00}", Math.Round(gp.Sum(itm => itm.Cost), 2)),
                        gp.First().UnitOfMeasure,
                        GrossWeight = gp.Sum(itm => itm.GrossWeight),
                        TareWeight = gp.Sum(itm => itm.TareWeight),
                        NetWeight = gp.Sum(itm => itm.NetWeight),
                        PreFreightChargeCost = gp.Sum(itm => itm.PreFreightChargeCost)
                    }).ToList())
            {

                // Each grouped row is a new, separate item model, so edits to a summary row do not
                // reach the transfer's real items.
                var transferSentItemDataModel = new TransferSentItemDataModel(null);
                Mapper.Map(itm, transferSentItemDataModel);
                // Cost is assigned explicitly after the mapping, so the row always carries the
                // summed cost.
                transferSentItemDataModel.Cost = itm.Cost;
                groups.Add(transferSentItemDataModel);
            }
            return groups;
        }

        /// <summary>
        /// The net-weight tolerance check runs only when a PackListTruck shipment is being closed.
        /// Held transfers and all other shipment types pass straight through.
        /// </summary>
        private bool PreSave()
        {
            if (!CloseTransfer || Transfer.ShipmentType != ContractShipmentType.PackListTruck) return true;
            // The scale weight is read in the scale's unit and converted into the transfer's unit,
            // so it can be compared with the item weights, which are in that unit.
            var netWeight = UnitConverter.ConvertToUnit(Transfer.NetWeight,
                UnitOfMeasureHelper.GetConversionWeightEnum(Transfer.ScaleUnitOfMeasure),
                UnitOfMeasureHelper.GetConversionWeightEnum(Transfer.UnitOfMeasure));
            var result = Helper.CheckTolerances(new InventoryToleranceDataModel
            {
                TransferItems = Transfer.Items.ToList(),
                ShipmentNetWeight = netWeight,
                UnitOfMeasure = Transfer.UnitOfMeasure
            });
            // If the check itself did not succeed, the method returns false with no message from
            // this method.
            if (!result.Success) return false;
            if (!result.MeetsTolerance)
            {
                // The text's <br> markers become line breaks, and <value> becomes the amount off
                // plus the transfer unit; for example, an offset of 12.5 produces "12.5" followed
                // by the unit.
                Classes.Helpers.MessageBoxHelper.Show(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentDoesNotMeetTolerance)
                        .Text.Replace("<br>", Environment.NewLine)
                        .Replace("<value>", result.ShipmentOffBy + " " + Transfer.UnitOfMeasure), "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Casts the service reply with "as". If the reply is null or of another type, a response
        /// built by PopulateNullResponse is used instead, so callers always get a response object.
        /// </summary>
        private static SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTransferSent(request)) as SaveTransferSentResponse ?? ServiceHelper.PopulateNullResponse<SaveTransferSentResponse>();
        }

        /// <summary>
        /// Saves the transfer in this order: date prompt for held transfers, then pruning of
        /// unpacked items, then status, then mapping, then the service call. skipPrompt is true
        /// only when called back from GetDateResults, so the date view is not opened a second time.
        /// </summary>
        private bool UpdateTransfer(bool skipPrompt = false)
        {
            if (!skipPrompt)
                GetDate();
            // This must run before the items are mapped, so that transfer items with no matching
            // pack item are left out of the saved request.
            EvaluatePackedItems();
            // The Close/Hold choice on the page decides the saved status: Shipped when closing,
            // Held otherwise.
            Transfer.TransferStatus = CloseTransfer ? TransferSentStatus.Shipped : TransferSentStatus.Held;
            var theHead = new TransferSentHeadInformation();
            Mapper.Map(Transfer, theHead);
            foreach (var itm in Transfer.Items)
            {
                var i = new TransferSentItemInformation();
                Mapper.Map(itm, i);
                theHead.Items.Add(i);
            }
            
            // The internal number is the trimmed customer prefix followed by the transfer number;
            // for example, prefix " YD " and number 1042 give "YD1042".
            theHead.InternalTransferNumber = YardOptions.CustomerNumberPrefix.Trim() + theHead.TransferNumber;

            var saveTransferSentRequest = new SaveTransferSentRequest { Transfer = theHead };
            // The session is processed with the head id and this page before the request is sent.
            saveTransferSentRequest.CurrentSession = SessionHelper.ProcessSession(CurrentSession, theHead.Id, this);
            var theResult = SaveTransferSent(saveTransferSentRequest);

            if (theResult.Success)
                return true;

            // On failure the error is shown unless the response says to suppress the message.
            // Either way the method returns false.
            if (!theResult.SuppressMessage)
                Classes.Helpers.MessageBoxHelper.ShowError(theResult.FailureInformation);

            return false;
        }

        /// <summary>
        /// For pack-list truck shipments that have a pack list, this removes from the transfer
        /// every item whose Id is not the TransferSentItemId of any pack item. The matching here
        /// uses only the id; it has no inventory-id fallback.
        /// </summary>
        private void EvaluatePackedItems()
        {
            if (Transfer.ShipmentType != ContractShipmentType.PackListTruck || PackList == null) return;
            Transfer.Items.RemoveAll(itm => PackList.Items.FirstOrDefault(item => item.TransferSentItemId == itm.Id) == null);
        }

        private void GetDate()
        {
            // A date is asked for only when the transfer is being held. Closing keeps the existing
            // date.
            if (CloseTransfer) return;
            // The date view gets a mapped copy of the transfer, so changes made in that view reach
            // Transfer only through GetDateResults.
            var data = new TransferSentHeadInformation();
            Mapper.Map(Transfer, data);
            var events = new ViewResultEventSinks();
            // The result is handled when the date view closes, not on return from
            // Controller.Action.
            events.ViewClosed += GetDateResults;
            Controller.Action("Shipping", "TransferDateEntry", new { Transfer = data }, events);
        }

        /// <summary>
        /// If the date view was cancelled or returned another model type, nothing happens.
        /// Otherwise the edited data is mapped back onto Transfer and the save runs again with
        /// skipPrompt set, so the date view does not reopen.
        /// </summary>
        private void GetDateResults(object obj, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as Shipping.TransferDateEntryViewModel;
            if (viewModel == null || viewModel.IsCancel) return;
            Mapper.Map(viewModel.Transfer, Transfer);
            UpdateTransfer(true);
        }
    }
}
