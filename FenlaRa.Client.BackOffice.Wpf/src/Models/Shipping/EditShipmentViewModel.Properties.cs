/*
 * Supplies the bound labels, weight totals, ship-to fields and save-time checks of the shipment
 * edit view model. Labels come from Helper.GetTextOptionsText lookups, and the weight totals sum
 * ShipmentItems after converting each item's unit into the view model's UnitOfMeasure. Setters
 * raise NotifyChanged for the computed properties that depend on them, such as the description,
 * material and visibility texts. ShipmentType and ShipmentType2 share the _shipmentType2 field and
 * both rebuild ShipmentMaterialDisplay. Saving runs CheckContainer, then
 * CheckInventoryItemOnShipment, then CheckFreightTicket, then UpdateShipment, and a No answer at
 * the container or inventory prompt stops the chain before anything is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using System.Windows;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

    public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// Combines the status text with the shipment number; for example, a Complete shipment
        /// numbered 1042 shows the completed text followed by " 1042". A status outside the four
        /// cases leaves the text empty, giving " 1042".
        /// </summary>
        public string ShipmentDescriptionDisplay
        {
            get
            {
                string shipmentStatus = "";

                // An empty Id or an unsaved shipment shows only the new-shipment text, with no
                // number.
                if (Id == Guid.Empty || !_isSaved)
                {
                    return shipmentStatus = Helper.GetTextOptionsText(TextBindingName.NewShipment);
                }

                switch (ShipmentStatus)
                {
                    case ShipmentStatus.New:
                        shipmentStatus = Helper.GetTextOptionsText(TextBindingName.New);
                        break;
                    case ShipmentStatus.In_Progress:
                        shipmentStatus = Helper.GetTextOptionsText(TextBindingName.InProgress);
                        break;
                    case ShipmentStatus.Complete:
                        shipmentStatus = Helper.GetTextOptionsText(TextBindingName.Completed);
                        break;
                    case ShipmentStatus.Void:
                        shipmentStatus = Helper.GetTextOptionsText(TextBindingName.Voided);
                        break;
                }

                return shipmentStatus + " " + ShipmentNumber;
            }
        }

        public string ShipmentDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Shipment);
            }
        }

        /// <summary>
        /// Parses each item's UnitOfMeasure and the view model's UnitOfMeasure into
        /// ConversionWeight with Enum.Parse. A name that does not match the enum throws
        /// ArgumentException and a null unit throws ArgumentNullException, so every item must carry
        /// a valid unit name. A null ShipmentItems also throws, while an empty list sums to 0 and
        /// shows "0.00".
        /// </summary>
        public string ShipmentGrossWeightDisplay
        {
            get
            {
                decimal shipmentGrossWeight =
                    ShipmentItems.Select(from => new {from, fromUnit= (ConversionWeight)Enum.Parse(typeof(ConversionWeight), from.UnitOfMeasure) })
                        .Select(a => new { @from = a ,toUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure) })
                        .Sum(a => UnitConverter.ConvertToUnit(a.@from.@from.TotalGrossWeight, a.@from.fromUnit, a.toUnit, false));

                // Rounds to two decimals for display, so a total of 1234.567 shows as "1234.57".
                return string.Format("{0:0.00}", shipmentGrossWeight);
            }
        }
        
        /// <summary>
        /// Source for the three weight totals and for the item lookup in ShippedWeightDisplay; it
        /// has no change notification, so replacing it does not refresh those totals.
        /// </summary>
        public List<ShipmentItemInformation> ShipmentItems { get; set; }
        
        /// <summary>
        /// Written by the ShipmentType and ShipmentType2 setters rather than typed in by the user.
        /// </summary>
        public string ShipmentMaterialDisplay
        {
            get
            {
                return _shipmentMaterialDisplay;
            }
            set
            {
                _shipmentMaterialDisplay = value;
                NotifyChanged("ShipmentMaterialDisplay");
            }
        }

        /// <summary>
        /// Same conversion and sum as the gross total, over TotalNetWeight, with the same throwing
        /// cases for bad unit names or a null item list.
        /// </summary>
        public string ShipmentNetWeightDisplay
        {
            get
            {
                decimal shipmentWeight =
                   ShipmentItems.Select(from => new { from, fromUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), from.UnitOfMeasure) })
                       .Select(a => new { @from = a, toUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure) })
                       .Sum(a => UnitConverter.ConvertToUnit(a.@from.@from.TotalNetWeight, a.@from.fromUnit, a.toUnit, false));

                return string.Format("{0:0.00}", shipmentWeight);
            }
        }
        
        public long ShipmentNumber
        {
            get
            {
                return _shipmentNumber;
            }
            set
            {
                _shipmentNumber = value;
                NotifyChanged("ShipmentNumber");
                // The description embeds the number, so it is refreshed here as well.
                NotifyChanged("ShipmentDescriptionDisplay");
            }
        }

        public ShipmentStatus ShipmentStatus
        {
            get
            {
                return _shipmentStatus;
            }
            set
            {
                _shipmentStatus = value;
                // Only the description is notified; bindings to ShipmentStatus itself are not
                // refreshed by this setter.
                NotifyChanged("ShipmentDescriptionDisplay");
            }
        }

        /// <summary>
        /// Same conversion and sum as the gross total, over TotalTareWeight.
        /// </summary>
        public string ShipmentTareWeightDisplay
        {
            get
            {
                decimal shipmentWeight =
                    ShipmentItems.Select(from => new { from, fromUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), from.UnitOfMeasure) })
                        .Select(a => new { @from = a, toUnit = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure) })
                        .Sum(a => UnitConverter.ConvertToUnit(a.@from.@from.TotalTareWeight, a.@from.fromUnit, a.toUnit, false));

                return string.Format("{0:0.00}", shipmentWeight);
            }
        }
        
        public ContractShipmentType ShipmentType
        {
            get
            {
                // Reads the integer field, so a value set through ShipmentType2 is also what this
                // getter returns.
                return (ContractShipmentType)_shipmentType2;
            }
            set
            {
                _shipmentType = value;
                // Keeps both fields in step; the ShipmentType2 setter updates only the integer
                // field.
                _shipmentType2 = (int)value;

                // Contract shipments show the material label with Material; any other type shows
                // the pack list label with "#" plus PackListNumber, or nothing after the colon
                // when PackListHeadId is null.
                if (_shipmentType == ContractShipmentType.Contract)
                {
                    ShipmentMaterialDisplay = string.Format("{0} : {1}", Helper.GetTextOptionsText(TextBindingName.Material), Material);
                }                
                else
                {
                    ShipmentMaterialDisplay = string.Format("{0} : {1}", Helper.GetTextOptionsText(TextBindingName.PackList), PackListHeadId == null ? "" : "#" + PackListNumber);
                }

                NotifyChanged("ShipmentMaterialDisplay");
                NotifyChanged("ShipmentType2");
                NotifyChanged("MaterialButtonText");
                NotifyChanged("BalanceVisibility");
            }
        }

        /// <summary>
        /// Integer form of the shipment type for binding. Here 0 means contract and any other value
        /// builds the pack list text. _shipmentType is not updated, but ShipmentType still reads
        /// this field.
        /// </summary>
        public int ShipmentType2
        {
            get
            {
                return _shipmentType2;
            }
            set
            {
                _shipmentType2 = value;

                // 0 = contract
                // 1 = packlist

                if (_shipmentType2 == 0)
                {
                    ShipmentMaterialDisplay = string.Format("{0} : {1}", Helper.GetTextOptionsText(TextBindingName.Material), Material);
                }                
                else
                {
                    ShipmentMaterialDisplay = string.Format("{0} : {1}", Helper.GetTextOptionsText(TextBindingName.PackList), PackListHeadId == null ? "" : "#" + PackListNumber);
                }

                NotifyChanged("ShipmentMaterialDisplay");
                NotifyChanged("ShipmentType2");
                NotifyChanged("MaterialButtonText");
                NotifyChanged("BalanceVisibility");
            }
        }

        public string ShipmentTypeDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShipmentType);
            }
        }

        public string ShipmentWeightDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Weight);
            }
        }

        /// <summary>
        /// Raw shipped weight in the unit of the matching shipment item; ShippedWeightDisplay
        /// converts it.
        /// </summary>
        public decimal ShippedWeight { get; set; }

        public string ShippedWeightDisplay
        {
            get
            {
                // The getter also writes ConvertedShippedWeight, and resetting it first makes the
                // result "0.00" when no item matches.
                ConvertedShippedWeight = 0M;

                // Only the first item whose ContractItemId equals this ContractItemId is used for
                // the source unit.
                var itm = ShipmentItems.FirstOrDefault(i => i.ContractItemId == ContractItemId);

                if (itm != null)
                {
                    ConvertedShippedWeight = UnitConverter.ConvertToUnit(ShippedWeight, itm.UnitOfMeasure, UnitOfMeasure, false);

                    // For a saved shipment that is not In_Progress, this shipment's NetWeight is
                    // subtracted. For example, a converted 5000 with NetWeight 1200 shows
                    // "3800.00", while a new or in-progress shipment shows the full 5000.00.
                    if (!IsNewShipment && ShipmentStatus != ShipmentStatus.In_Progress)
                    {
                        ConvertedShippedWeight -= NetWeight;
                    }
                }

                return string.Format("{0:0.00}", ConvertedShippedWeight);
            }
        }
        
        public string ShipToAddress1 { get; set; }
        
        public string ShipToAddress2
        {
            get
            {
                return _shipToAddress2;
            }
            set
            {
                _shipToAddress2 = value;
                // Only the visibility is notified, so the address text binding itself is not
                // refreshed by this setter.
                NotifyChanged("ShipToAddress2Visibility");
            }
        }

        public Visibility ShipToAddress2Visibility
        {
            get
            {
                // Null or empty collapses the line, so the second address row takes no layout
                // space.
                if (string.IsNullOrEmpty(ShipToAddress2))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        
        public Guid? ShipToAddressId { get; set; }
        
        public string ShipToCity { get; set; }

        public string ShipToCityStateZipDisplay
        {
            get
            {
                // Always rebuilt from the three parts; for example, "Austin", "TX" and "78701"
                // give "Austin TX 78701". Null parts concatenate as empty and leave the separating
                // spaces in place.
                var a = ShipToCity + " " + ShipToState + " " + ShipToZip;
                return a;
            }
            set
            {
                // The stored value is not read by the getter, which always recomputes.
                _shiptocityStateZipDisplay = value;
            }
        }

        public string ShipToCompany { get; set; }
        
        public string ShipToContact { get; set; }

        public string ShipToCountry { get; set; }

        public ViewAction ShipToCustomerAddressSearchCommand { get; set; }
        
        public string ShipToCustomerNumber { get; set; }

        public ViewAction ShipToCustomerSearchCommand { get; set; }

        public string ShipToDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShipTo) + ":";
            }
        }

        public Guid ShipToId { get; set; }
        
        public string ShipToOrderNumber { get; set; }

        public string ShipToState { get; set; }

        public string ShipToZip { get; set; }

        public string ShipViaDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShipVia);
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> ShipViaList { get; set; }

        public Guid? ShipViaUdlvId { get; set; }

        public string StateDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.State);
            }
        }

        public decimal TareWeight
        {
            get
            {
                return _tareWeight;
            }

            set
            {
                _tareWeight = value;

                // Scale weights are recalculated before ship weights on every tare change.
                UpdateScaleWeights();
                UpdateShipWeights();
            }
        }

        public ViewAction TareWeightCmd { get; set; }

        public string TareWeightDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Tare);
            }
        }

        public Guid? TicketHeadId { get; set; }

        public string TimeCreatedDisplay
        {
            get
            {
                // Uses the current culture's short time pattern.
                return DateCreated.ToShortTimeString();
            }
        }

        public DateTime? TimeDelivered
        {
            get
            {
                return _timeDelivered;
            }
            set
            {
                // The field is always stored, but a null value returns before the notifications,
                // so clearing the time does not refresh TimeDelivered or DateDelivered bindings.
                _timeDelivered = value;

                if (_timeDelivered == null)
                {
                    return;
                }

                NotifyChanged("TimeDelivered");
                NotifyChanged("DateDelivered");
            }
        }

        public string TimeInDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ScaleIn);
            }
        }

        public DateTime? TimeManifest
        {
            get
            {
                return _timeManifest;
            }
            set
            {
                // As with TimeDelivered, a null value is stored without raising notifications.
                _timeManifest = value;

                if (_timeManifest == null)
                {
                    return;
                }

                NotifyChanged("TimeManifest");
                NotifyChanged("ManifestDate");
            }
        }

        public string TimeOutDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ScaleOut);
            }
        }

        public DateTime? TimeShipped
        {
            get
            {
                return _timeShipped;
            }
            set
            {
                // As with TimeDelivered, a null value is stored without raising notifications;
                // otherwise DateShipped is refreshed too.
                _timeShipped = value;

                if (_timeShipped == null)
                {
                    return;
                }

                NotifyChanged("TimeShipped");
                NotifyChanged("DateShipped");
            }
        }

        public string TimeShippedDisplay
        {
            get
            {
                // No shipped date yields an empty string instead of throwing on .Value.
                if (DateShipped == null)
                {
                    return "";
                }

                return DateShipped.Value.ToShortTimeString();
            }
        }

        /// <summary>
        /// This name is parsed into ConversionWeight by the weight totals, so it must match an enum
        /// name. Setting it does not notify those totals.
        /// </summary>
        public string UnitOfMeasure
        {
            get
            {
                return _unitOfMeasure;
            }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }

        public Guid UnitOfMeasureId { get; set; }

        public string VehicleNumberDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Vehicle);
            }
        }

        public ViewAction ViewPixCmd { get; set; }

        public Visibility ViewPixVisibility
        {
            get
            {
                if (!ComputerSettings.AllowSellPictureAccess)
                {
                    // Hidden keeps the control's layout space, unlike Collapsed.
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Ship);
            }
        }

        public ViewAction VoidCmd { get; set; }
        
        public DateTime? VoidDate { get; set; }

        public Guid? VoidedByUserId { get; set; }

        public VoidReasonDataModel VoidReason { get; set; }

        public string WeightDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Scale);
            }
        }
        
        public string WorkOrderNumberDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.WorkOrder) + " # :";
            }
        }

        public ViewAction WorkOrderSearchCommand { get; set; }

        public Guid YardId { get; set; }

        public string ZipDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Zip);
            }
        }
        
        public bool IsCancel { get; set; }
        
        /// <summary>
        /// Handles the close of the admin override view. The parameter must be the
        /// GetShipmentForEditResponse being loaded and the result model an OverrideViewModel;
        /// otherwise the method returns without doing anything.
        /// </summary>
        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            var pm = parameter as GetShipmentForEditResponse;
            if (pm == null)
            {
                return;
            }

            var resultViewModel = args.ViewResult.Model as FenlaRa.Client.BackOffice.Wpf.Models.Admin.OverrideViewModel;
            if (resultViewModel == null)
            {
                return;
            }                

            if (resultViewModel.Permission)
            {
                // With permission granted, the shipment is locked before the response is loaded
                // into this view model.
                LockShipment(Id);
                LoadShipmentImplementation(pm);
            }
            else
            {
                // Without permission, the user is told and this edit view is closed.
                Controller.Notification("Shipment could not be unlocked.");
                Controller.CloseViewForModel(this);
            }
        }
        
        private void CheckContainer()
        {
            // Prompts only when a container is linked and its status is Void. Yes continues to the
            // inventory check; No or any other result ends the save chain, so nothing is saved.
            if (ContainerId != null && ContainerStatus == FenlaRa.Service.Contracts.BackOffice.ContainerStatus.Void)
            {
                MessageBoxHelper.Show(
                    Helper.GetTextOptionsText(TextBindingName.AssociatedContainerVoided),
                    "",
                    MessageBoxButtons.YesNo,
                    MessageBoxImages.Exclamation,
                    (r) =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            CheckInventoryItemOnShipment();
                        }
                    }, 15);
            }
            else
            {
                CheckInventoryItemOnShipment();
            }
        }

        private void CheckFreightTicket()
        {
            // Prompts only when a freight ticket is linked and the shipment is being voided.
            // Either answer still reaches UpdateShipment, with Yes passing true and anything else
            // passing false.
            if (TicketHeadId.HasValue && ShipmentStatus == ShipmentStatus.Void)
            {
                MessageBoxHelper.Show(
                    Helper.GetTextOptionsText(TextBindingName.AssociatedFreightTicket),
                    Helper.GetTextOptionsText(TextBindingName.VoidFreightTicket),
                    MessageBoxButtons.YesNo,
                    MessageBoxImages.Question,
                    (x) =>
                        {
                            if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                UpdateShipment(true);
                            }
                            else
                            {
                                UpdateShipment(false);
                            }
                        }, 15);
            }
            else
            {
                UpdateShipment(false);
            }
        }

        private void CheckInventoryItemOnShipment()
        {
            // Shipments past New, or with the warning setting off, skip the inventory prompt and
            // go straight to the freight ticket check.
            if (ShipmentStatus != ShipmentStatus.New)
            {
                // check freight ticket and save
                CheckFreightTicket();
                return;
            }

            if (!ComputerSettings.ShipmentWarnNoInventoryItem)
            {
                CheckFreightTicket();
                return;
            }

            // display message 
            MessageBoxHelper.Show(
                Helper.GetTextOptionsText(TextBindingName.NoInventoryLinkedItem).Replace("<item>", Material),
                Helper.GetTextOptionsText(TextBindingName.InventoryItemCheck),
                MessageBoxButtons.YesNo,
                MessageBoxImages.Question,
                (x) =>
                    {
                        if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            CheckFreightTicket();
                        }
                    }, 15);
        }
    }
}
