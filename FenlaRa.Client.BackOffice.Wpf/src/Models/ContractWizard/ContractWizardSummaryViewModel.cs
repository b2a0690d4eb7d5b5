/*
 * Drives the summary page of a contract wizard, where the operator reviews a contract and its
 * shipment, takes gross and tare readings from a scale, and chooses to close or hold the shipment.
 * The constructor takes the contract, shipment and pack list from the shared wizard info, and the
 * label properties read localized text from TextOptions. Scale readings go out through
 * ScaleHelperViewModel and come back through ScaleCallback, which writes the weights into the
 * shipment. Update runs the save pipeline in a fixed order: a tolerance check, then the contract
 * update, then the shipment save. After a successful save the inventory adjustment may be queued
 * in the background.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    /// <summary>
    /// Summary page of the contract wizard. It validates net weight, checks inventory tolerance for
    /// packed shipments, and saves the contract head and shipment through the back office service.
    /// </summary>
    public class ContractWizardSummaryViewModel : ContractWizardPageViewModelBase, IViewModelExtended
    {
        private PackListHeadDataModel _packList;
        private ContractWizardShipmentHeadDataModel _shipment;
        /// <summary>
        /// The close and hold flags are kept as opposites by both property setters, so exactly one
        /// of them is true after either setter runs.
        /// </summary>
        private bool _closeShipment;
        private bool _holdShipment;

        /// <summary>
        /// Takes Contract, Shipment and PackList from the wizard info, so this page edits the same
        /// shipment object that the other wizard pages use. It starts with the shipment set to
        /// close, and builds the two scale commands with localized captions.
        /// </summary>
        public ContractWizardSummaryViewModel(ContractWizardInfoDataModel info)
            : base(info)
        {
            Contract = info.Contract;
            Shipment = info.Shipment;
            PackList = info.PackList;

            CloseShipment = true;

            // The caption comes from TextOptions via First, which throws InvalidOperationException
            // if no text entry has this binding code; the same applies to every label lookup in
            // this class.
            GrossWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text, false,
                (a, o) =>
                {
                    // Opens the scale for a gross reading; the result arrives later through
                    // ScaleCallback and not as a return value.
                    GetScaleInput(ScaleStyle.Gross_Weight);
                });

            TareWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text, false,
                (a, o) =>
                {
                    GetScaleInput(ScaleStyle.Tare_Weight);
                });
        }

        #region Commands

        public ViewAction HoldCmd { get; set; }
        public ViewAction ShipCmd { get; set; }
        public ViewAction GrossWeightCmd { get; set; }
        public ViewAction TareWeightCmd { get; set; }

        #endregion Commands

        #region Properties

        public PackListHeadDataModel PackList
        {
            get { return _packList; }
            set
            {
                _packList = value;
                NotifyChanged("PackList");
            }
        }

        public ContractWizardHeadDataModel Contract { get; set; }

        public ContractWizardShipmentHeadDataModel Shipment
        {
            get { return _shipment; }
            set
            {
                _shipment = value;
                NotifyChanged("Shipment");
            }
        }

        /// <summary>
        /// Writing this flag also sets _holdShipment to its opposite, so setting it to true selects
        /// close and false selects hold. Only "CloseShipment" is raised as changed; the companion
        /// flag is written straight to the field without a notification of its own.
        /// </summary>
        public Boolean CloseShipment
        {
            get { return _closeShipment; }
            set
            {
                _closeShipment = value;
                _holdShipment = !value;

                NotifyChanged("CloseShipment");
            }
        }

        /// <summary>
        /// Mirror of CloseShipment: setting true selects hold and clears close, and only
        /// "HoldShipment" is raised as changed.
        /// </summary>
        public Boolean HoldShipment
        {
            get { return _holdShipment; }
            set
            {
                _holdShipment = value;
                _closeShipment = !value;
                NotifyChanged("HoldShipment");
            }
        }

        /// <summary>
        /// Each label property below searches TextOptions.TextList on every get and caches nothing,
        /// so a change in the text list shows at the next binding read.
        /// </summary>
        public String ContractFinishedDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractFinished).Text; } }
        public String UnitsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text; } }
        /// <summary>
        /// Appends " #" to the label, so a label "BOL" would display as "BOL #".
        /// </summary>
        public String ShipmentNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BolNumber).Text + " #"; } }
        public String VehicleNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VehicleNumber).Text; } }
        public String NameDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Name).Text; } }
        public String DescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; } }
        public String Address1Display { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddressLine1).Text; } }
        public String ContractDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contract).Text; } }
        public String ContractInfoDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractInformation).Text; } }
        public String ContractNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractNumber).Text; } }
        public String ContractTypeDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractType).Text; } }
        public String ContractDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractDate).Text; } }
        public String ShipWeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipWeight).Text; } }

        public String CompanyDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text; } }
        public String CityDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text; } }
        public String StateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text; } }
        public String ZipDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text; } }
        /// <summary>
        /// Joins three labels with single spaces, e.g. "City" "State" "Zip" gives "City State Zip".
        /// </summary>
        public String CityStateZipDisplay { get { return CityDisplay + " " + StateDisplay + " " + ZipDisplay; } }
        public String CountryDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Country).Text; } }
        public String OrderNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text; } }
        public String ContactDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contact).Text; } }
        public String ShipViaDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipVia).Text; } }
        public String FreightOnBoardDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightOnBoard).Text; } }
        public String CarrierDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Carrier).Text; } }
        public String BillOfLadingDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLading).Text; } }
        public String FreightTermsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightTerms).Text; } }
        public String InvoiceOnMillDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnMill).Text; } }
        public String InvoiceOnShipDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnShipment).Text; } }
        public String ShipmentsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipments).Text; } }
        public String ShipLooseDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipLoose).Text; } }
        public String ShipPackedDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipPacked).Text; } }
        public String InventoryTagsPrintDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryTagsPrint).Text; } }
        public String ItemDescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ItemDescription).Text; } }
        public String TagDescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagDescription).Text; } }
        public String ContractDescriptionDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractDescription).Text; } }
        public String MaterialDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; } }
        public String PriceDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Price).Text; } }
        public String WeightDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text; } }
        public String ExtendedDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Extended).Text; } }
        public String OverallValueDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OverallValue).Text; } }
        public String UnitOfMeasureDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasure).Text; } }
        public String UnitOfMeasureAbbreviationDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text; } }
        public String ShipDateDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipDate).Text; } }
        public String ShipDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ship).Text; } }
        public String HoldDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Hold).Text; } }
        public String ShipmentStatusPromptDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentStatusPrompt).Text; } }
        /// <summary>
        /// Gross, tare and net captions are prefixed with the BolNumber label and a space.
        /// ItemsGrossDisplay and the two item captions below do the same with the Items label.
        /// </summary>
        public String GrossDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BolNumber).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text; } }
        public String TareDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BolNumber).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text; } }
        public String NetDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BolNumber).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeight).Text; } }
        public String ShipmentListDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentsList).Text; } }
        public String SellCustomersDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SellCustomers).Text; } }

        public String CustomerNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerNumber).Text; } }
        public String BillToCompanyDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillToCompany).Text; } }
        public String BillToDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillTo).Text; } }
        public String ShipToDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipTo).Text; } }
        public String SealDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SealNumber).Text; } }
        public String DriverDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Driver).Text; } }
        public String BookingNumberDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + " #"; } }
        public String ShipFromDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipFrom).Text; } }
        /// <summary>
        /// Uses the BolNumber label on its own, the same text as ShipmentNumberDisplay but without
        /// the trailing " #".
        /// </summary>
        public String ShipmentDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BolNumber).Text; } }
        public String ShipmentTypeDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentType).Text; } }
        public String PaymentTermsDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PaymentTerms).Text; } }

        public String ShipmentMaterialDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text; } }

        /// <summary>
        /// For a loose shipment it shows the description of the first shipment item. For any other
        /// shipment type it shows the PackList label, " # " and the pack list number. A loose
        /// shipment with no items makes First throw, and a non-loose shipment needs PackList to be
        /// set.
        /// </summary>
        public String ShipmentMaterial
        {
            get
            {
                return Shipment.ShipmentType != ContractShipmentType.Loose
                      ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackList).Text + " # " + PackList.PackListNumber
                      : Shipment.ShipmentItems.First().Description;
            }
        }

        public String ItemsGrossDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text; } }
        public String ItemsTareDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text; } }
        public String ItemsNetDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Items).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeight).Text; } }

        #endregion Properties

        #region Implementation (Overrides)

        public override WizardPageType PageType
        {
            get { return WizardPageType.Summary; }
        }

        /// <summary>
        /// Lets the wizard base know which shipment type this page's data belongs to, read live
        /// from the current Shipment.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType
        {
            get { return Shipment.ShipmentType; }
        }

        /// <summary>
        /// A positive net weight is valid at once. For zero or negative net weight the user is
        /// asked a yes/no question, and Yes accepts the weight. isValid is written only inside the
        /// callback, so the returned value reflects the answer only if ShowQuestion runs the
        /// callback before it returns; otherwise the initial false is returned.
        /// </summary>
        internal override Boolean IsValid()
        {
            var isValid = false;

            if (Shipment.NetWeight <= 0)
            {
                MessageBoxHelper.ShowQuestion(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeightQuestion).Text,
                                              TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractShipmentHeader).Text,
                                              MessageBoxButtons.YesNo, r =>
                                                                       {
                                                                           if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                                           {
                                                                               isValid = true;
                                                                           }
                                                                           else
                                                                           {
                                                                               isValid = false;
                                                                           }
                                                                       });
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// The summary page can never be skipped, since it is the page that saves.
        /// </summary>
        internal override Boolean CanSkip()
        {
            return false;
        }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Summary).Text; }
        }

        /// <summary>
        /// The steps run in order and stop at the first failure. A failed tolerance check saves
        /// nothing. A failed contract update stops before the shipment is saved. The contract
        /// update is already sent when the shipment save is attempted, so a shipment failure leaves
        /// the updated contract head in place.
        /// </summary>
        internal override Boolean Update()
        {
            if (!PreSave())
            {
                return false;
            }

            if (!UpdateContract()) { return false; }

            return SaveShipmentData();
        }

        internal override void Refresh()
        {
        }

        public override Int64 ContractNumber { get { return Contract.ContractNumber; } }

        public override Int64 ShipmentNumber { get { return Shipment.ShipmentNumber; } }

        #endregion Implementation (Overrides)

        #region Implementation (Scale)

        /// <summary>
        /// The tolerance check runs only for a packed shipment that is being closed; loose
        /// shipments and held shipments pass straight through. Each shipment item is mapped into a
        /// service ShipmentItemInformation and sent with the shipment net weight and unit of
        /// measure.
        /// </summary>
        private Boolean PreSave()
        {
            if (Shipment.ShipmentType == ContractShipmentType.Packed && CloseShipment)
            {
                var shipmentitems = new List<ShipmentItemInformation>();
                Shipment.ShipmentItems.ForEach(itm =>
                                               {
                                                   var shipmentitem = new ShipmentItemInformation();
                                                   Mapper.Map(itm, shipmentitem);
                                                   shipmentitems.Add(shipmentitem);
                                               });

                var request = new InventoryToleranceDataModel
                              {
                                  ShipmentItems = shipmentitems, ShipmentNetWeight = Shipment.NetWeight,
                                  UnitOfMeasure = Shipment.UnitOfMeasure
                              };

                // A failed call returns false here without a message of its own, so any error
                // display is left to CheckTolerances.
                var response = Helper.CheckTolerances(request);
                if (!response.Success)
                {
                    return false;
                }

                // The message text has "<br>" turned into line breaks and "<value>" replaced by
                // the amount out of tolerance and the unit. For example ShipmentOffBy 25 with unit
                // "LB" gives "25 LB".
                if (!response.MeetsTolerance)
                {
                    MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryOutofTolerance).Text.Replace("<br>", Environment.NewLine)
                                          .Replace("<value>", response.ShipmentOffBy + " " + Shipment.UnitOfMeasure), String.Empty, MessageBoxButtons.OK, MessageBoxImages.Exclamation);
                    return false;
                }

                return true;
            }

            return true;
        }

        private void GetScaleInput(ScaleStyle scaleStyle)
        {
            // With no scale configured on this computer, a notification is shown and no scale view
            // is opened.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvalidScaleSettings).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            // The ticket data describes the shipment for image capture: the shipment number as
            // ticket number, the table name "Shipments", and an empty company name when
            // BillToCompany is null. GrossOrQuantityValue seeds the scale with the current gross
            // or tare value. ReferenceData ties the weight log entry to this shipment head's Id.
            var parameters = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel
                             {
                                 TicketNumber = Shipment.ShipmentNumber,
                                 CommodityName = Shipment.Description,
                                 CompanyName = Contract.BillToCompany ?? "",
                                 Table = "Shipments",
                                 ContainerNumber = Shipment.ContainerNumber,
                                 BookingNumber = Shipment.BookingNumber

                             },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel { ReferenceType = WeightLogReferenceType.ShipmentHead, ReferenceId = Shipment.Id }
            };

            ScaleHelperViewModel.CallScale(parameters, ScaleCallback);
        }

        /// <summary>
        /// Results that are not a ScaleViewModel, including null, are ignored and leave the
        /// shipment unchanged.
        /// </summary>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scale = viewModel as ScaleViewModel;
            if (scale == null)
            {
                return;
            }


            SetScaleInput(scale);
        }

        /// <summary>
        /// Only gross and tare readings are applied; any other scale style leaves the shipment
        /// untouched. Each reading also overwrites the shipment's unit of measure with the one the
        /// scale reported.
        /// </summary>
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight)
            {
                Shipment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                Shipment.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                Shipment.ScaleGrossWeight = scaleViewModel.ScaleWeight;
                Shipment.GrossWeight = scaleViewModel.TotalWeight;
                // Net is recomputed from the stored tare after each gross reading. For example a
                // gross of 12000 with a tare of 4000 gives a net of 8000, and it may go negative
                // until a matching tare is taken.
                Shipment.NetWeight = Shipment.GrossWeight - Shipment.TareWeight;

                // A loose shipment's single item mirrors the scale totals. Only the first item is
                // updated, and a shipment with no items is skipped.
                if (Shipment.ShipmentType == ContractShipmentType.Loose)
                {
                    var item = Shipment.ShipmentItems.FirstOrDefault();
                    if (item != null)
                    {
                        item.TotalGrossWeight = scaleViewModel.TotalWeight;
                        item.TotalNetWeight = item.TotalGrossWeight - item.TotalTareWeight;
                    }
                }
            }

            //Or TareWeight
            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight)
            {
                Shipment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                Shipment.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                Shipment.ScaleTareWeight = scaleViewModel.ScaleWeight;
                Shipment.TareWeight = scaleViewModel.TotalWeight;
                // Net is recomputed from the stored gross, so the tare may be weighed before or
                // after the gross.
                Shipment.NetWeight = Shipment.GrossWeight - Shipment.TareWeight;

                if (Shipment.ShipmentType == ContractShipmentType.Loose)
                {
                    var item = Shipment.ShipmentItems.FirstOrDefault();
                    if (item != null)
                    {
                        item.TotalTareWeight = scaleViewModel.TotalWeight;
                        item.TotalNetWeight = item.TotalGrossWeight - item.TotalTareWeight;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current gross or tare so the scale starts from the value already on the
        /// shipment. new Decimal() is zero, which is returned when Shipment is null or for any
        /// other scale style.
        /// </summary>
        private Decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            var inputValue = new Decimal();

            if (Shipment == null)
            {
                return inputValue;
            }

            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    inputValue = Shipment.GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    inputValue = Shipment.TareWeight;
                    break;
            }

            return inputValue;
        }

        /// <summary>
        /// Loose shipments only. The first item's gross, tare and net are recomputed from the
        /// shipment totals, converted between the shipment's unit and the item's unit, and this
        /// overwrites the item totals that SetScaleInput copied unconverted.
        /// </summary>
        private void UpdateItemWeight()
        {
            try
            {
                if (Shipment.ShipmentType != ContractShipmentType.Loose)
                {
                    return;
                }

                var item = Shipment.ShipmentItems.FirstOrDefault();

                if (item == null)
                {
                    return;
                }

                // Enum.Parse is case sensitive and throws for a unit name that is not a
                // ConversionWeight member, or for a null name; the catch block below handles both.
                var items = ((ConversionWeight)Enum.Parse(typeof(ConversionWeight), Shipment.UnitOfMeasure));
                var itemu = ((ConversionWeight)Enum.Parse(typeof(ConversionWeight), item.UnitOfMeasure));

                item.TotalGrossWeight = UnitConverter.ConvertToUnit(Shipment.GrossWeight, itemu, items);
                item.TotalTareWeight = UnitConverter.ConvertToUnit(Shipment.TareWeight, itemu, items);
                item.TotalNetWeight = item.TotalGrossWeight - item.TotalTareWeight;
            }
            catch (Exception)
            {
                // The warning is shown and the exception is rethrown, so it leaves
                // SaveShipmentData and Update and the shipment is not sent to the service.
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnknownConversion).Text, String.Empty,
                                      MessageBoxButtons.OK, MessageBoxImages.Warning);
                throw;
            }
        }

        /// <summary>
        /// Calls the back office service and casts the result with "as". A null result, or one of
        /// another type, is replaced with a populated null response, so callers can read Success
        /// and FailureInformation without a null check. SaveShipment and
        /// SaveInventoryAdjustmentFromShippingItem follow the same pattern.
        /// </summary>
        private static UpdateContractHeadResponse UpdateContractHead(UpdateContractHeadRequest request)
        {
            UpdateContractHeadResponse response = new ServiceHelper().Call((IBackOfficeService service) => service.UpdateContractHead(request)) as UpdateContractHeadResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateContractHeadResponse>();
            }

            return response;
        }

        /// <summary>
        /// Maps the wizard's contract model into a service ContractHeadInformation and sends it. A
        /// failure shows the service's failure text and returns false, which stops Update before
        /// the shipment is saved.
        /// </summary>
        private Boolean UpdateContract()
        {
            var contract = new ContractHeadInformation();
            Mapper.Map(Contract, contract);

            var response = UpdateContractHead(new UpdateContractHeadRequest { Contract = contract });
            if (response.Success)
            {
                return true;
            }

            MessageBoxHelper.ShowError(response.FailureInformation);

            return false;
        }

        private static SaveShipmentResponse SaveShipment(SaveShipmentRequest request)
        {
            SaveShipmentResponse response = new ServiceHelper().Call((IBackOfficeService service) => service.SaveShipment(request)) as SaveShipmentResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveShipmentResponse>();
            }

            return response;
        }

        /// <summary>
        /// Weights are recalculated first because the conversion can throw before any data is sent.
        /// The status is then set from the close/hold choice. The model is mapped, the items are
        /// appended one by one, and the request is sent with the processed session.
        /// </summary>
        private Boolean SaveShipmentData()
        {
            //Calculate ItemWeight because we don't click the color wheel when we ship loose.
            UpdateItemWeight();

            // The status is written onto the shared Shipment model before the save, so
            // UpdateInventory reads the same status afterwards.
            Shipment.ShipmentStatus = CloseShipment ? ShipmentStatus.Closed : ShipmentStatus.Held;

            var shipment = new ShipmentHeadInformation();
            Mapper.Map(Shipment, shipment);
            // The internal number is the trimmed customer prefix followed by the shipment number,
            // e.g. prefix " X " and shipment 1045 give "X1045".
            shipment.InternalShipmentNumber = YardOptions.CustomerNumberPrefix.Trim() + shipment.ShipmentNumber;
            foreach (var item in Shipment.ShipmentItems)
            {
                var shipmentitem = new ShipmentItemInformation();
                Mapper.Map(item, shipmentitem);
                shipment.ShipmentItems.Add(shipmentitem);
            }

            var request = new SaveShipmentRequest { Shipment = shipment, CurrentSession = SessionHelper.ProcessSession(CurrentSession, shipment.Id, this) };
            var response = SaveShipment(request);
            if (response.Success)
            {
                // The inventory adjustment runs only when the yard option is on. It is queued in
                // the background, so a successful save returns true whatever the adjustment later
                // reports.
                if (YardOptions.InventoryUpdate)
                {
                    UpdateInventory();
                }

                return true;
            }

            MessageBoxHelper.ShowError(response.FailureInformation);
            return false;
        }

        private static SaveInventoryAdjustmentFromShippingItemResponse SaveInventoryAdjustmentFromShippingItem(SaveInventoryAdjustmentFromShippingItemRequest request)
        {
            SaveInventoryAdjustmentFromShippingItemResponse response = new ServiceHelper().Call((IBackOfficeService service) => service.SaveInventoryAdjustmentFromShippingItem(request)) as SaveInventoryAdjustmentFromShippingItemResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromShippingItemResponse>();
            }

            return response;
        }

        /// <summary>
        /// Reads Info.Shipment, which the constructor made the same object as Shipment, so a held
        /// status set in SaveShipmentData skips the adjustment and only closed shipments adjust
        /// inventory.
        /// </summary>
        private void UpdateInventory()
        {
            if (Info.Shipment.ShipmentStatus == ShipmentStatus.Held)
            {
                return;
            }

            // The service call runs on AsyncWorker and the response lambda runs when it completes.
            // Every item Id of the shipment is sent, with VoidExisting false.
            AsyncWorker.Execute(() => SaveInventoryAdjustmentFromShippingItem(
                    new SaveInventoryAdjustmentFromShippingItemRequest
                    { ShippingItemIds = Info.Shipment.ShipmentItems.Select(item => item.Id).ToList(), VoidExisting = false }),
                response =>
                {
                    // A warning is shown when the call failed or returned any failure text, even
                    // with Success true. Each "#" in that text becomes a line break.
                    if (!response.Success || !String.IsNullOrEmpty(response.FailureInformation))
                    {
                        MessageBoxHelper.Show(response.FailureInformation.Replace("#", "\r\n"), String.Empty, MessageBoxButtons.OK, MessageBoxImages.Warning);
                    }
                });
        }

        public Boolean IsCancel { get; set; }

        #endregion Implementation (Scale)
    }
}
