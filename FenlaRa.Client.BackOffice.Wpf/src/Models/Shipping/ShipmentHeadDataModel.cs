/*
 * Holds one shipment header for WPF binding, together with the list of its ShipmentItemDataModel
 * lines. The constructor fills every field with an empty or zero default and builds the ticket
 * association command last. The ShipFromId setter refreshes that command, and the command opens
 * the association view only when a ship-from value exists. Several read-only properties are
 * recomputed on each read (BillEnabled, DateDelivered, the display strings), so the setters of
 * their inputs also raise change notices for those derived names. Delivery day and delivery time
 * are stored separately and joined by DateDelivered.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ShipmentHeadDataModel : ViewModelLite
    {
        #region Members
        private bool _billNow;
        private DateTime? _dateDelivered;
        private DateTime? _dayDelivered;
        private Guid? _invoiceHeadId;
        /// <summary>
        /// Backing store for NetWeightDisplay; it keeps full precision and is rounded only when
        /// read.
        /// </summary>
        private decimal _netWeightDisplay;
        private decimal _extendedAmount;
        private long _shipmentNumber;
        private ShipmentStatus _shipmentStatus;
        private DateTime? _timeDelivered;
        private Guid? _shipFromId;
        private decimal _freightCost;
        private decimal _deliveredAmount;
        private decimal _adjustedExtendedAmount;
        private decimal _adjustedDeliveredAmount;
        private Guid? _relatedWorkOrderId;
        #endregion

        public ShipmentHeadDataModel()
        {
            Id = Guid.NewGuid();
            // This runs the ShipFromId setter while TicketAssociationCommand is still null, which
            // is why that setter checks for null before refreshing the command.
            ShipFromId = null;
            ContractHeadId = Guid.Empty;
            ContainerNumber = string.Empty;
            InvoiceHeadId = null;
            DeliveredAmount = 0.0M;
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            CarrierAddressId = null;
            ShipToAddressId = null;
            UnitOfMeasureId = Guid.Empty;
            CarrierId = null;
            FreightOnBoardUdlvId = null;
            FreightTermsUdlvId = null;
            ShipViaUdlvId = null;
            PackListHeadId = null;
            CreatedByUserId = Guid.Empty;
            ShipmentNumber = 0;
            // Open status with no invoice head makes BillEnabled true for a newly built header.
            ShipmentStatus = ShipmentStatus.Open;
            // Local time of construction, not UTC.
            DateCreated = DateTime.Now;
            DateShipped = null;
            ManifestDate = null;
            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;
            ScaleNetWeight = 0;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            MillNetWeight = 0;
            UnitOfMeasure = string.Empty;
            OrderNumber = string.Empty;
            DeliveryVehicleIdNumber = string.Empty;
            DriverName = string.Empty;
            BookingNumber = string.Empty;
            SealNumber = string.Empty;
            Description = string.Empty;
            BillNow = false;
            TotalExtendedAmount = 0;
            ShipmentItems = new List<ShipmentItemDataModel>();
            YardId = Guid.Empty;
            ShipToContact = string.Empty;
            ShipToOrderNumber = string.Empty;
            ShipmentType = ContractShipmentType.Shipment;
            MillTicket = string.Empty;
            BillOfLadingNameUdlvId = null;
            BookingId = null;
            InternalShipmentNumber = string.Empty;
            InternalInvoiceNumber = string.Empty;
            RelatedWorkOrderId = null;
            // Built after the other defaults. Its can-execute delegate reads HasShipFromCustomer
            // each time it is asked, so the action follows ShipFromId once the setter calls
            // InvalidateCanExecute. The execute delegate ignores both of its arguments.
            TicketAssociationCommand = new CODE.Framework.Wpf.Mvvm.ViewAction(BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.TicketAssociationButton),
                                                                              false,
                                                                              (a, o) =>
                                                                              {
                                                                                  OpenShipmentToTicketAssociation();
                                                                              },
                                                                              (a, o) =>
                                                                              {
                                                                                  return HasShipFromCustomer;
                                                                              });
            FreightCost = 0.0m;
            TicketHeadId = null;
        }

        #region Properties
        public Guid? RelatedWorkOrderId
        {
            get { return _relatedWorkOrderId; }
            set
            {
                _relatedWorkOrderId = value;
                NotifyChanged("RelatedWorkOrderId");
            }
        }

        public decimal AdjustedExtendedAmount
        {
            get { return _adjustedExtendedAmount; }
            set
            {
                _adjustedExtendedAmount = value;
                NotifyChanged("AdjustedExtendedAmount");
            }
        }

        public decimal AdjustedDeliveredAmount
        {
            get { return _adjustedDeliveredAmount; }
            set
            {
                _adjustedDeliveredAmount = value;
                NotifyChanged("AdjustedDeliveredAmount");
            }
        }

        /// <summary>
        /// Billing is allowed only while the status is Open and no invoice head is linked. Any
        /// other status, or any InvoiceHeadId value, makes this false.
        /// </summary>
        public bool BillEnabled
        {
            get
            {
                if (ShipmentStatus == ShipmentStatus.Open && 
                    !InvoiceHeadId.HasValue)
                {
                    return true;
                }

                return false;
            }
        }

        public bool BillNow
        {
            get { return _billNow; }
            set
            {
                // Besides the change notice, every assignment sends a ShipmentSelectionChanged
                // alert, even when the value is unchanged, so listeners outside this model learn
                // of each toggle.
                _billNow = value;
                NotifyChanged("BillNow");
                SendAlert(AlertType.ShipmentSelectionChanged);
            }
        }

        public Guid? BillOfLadingNameUdlvId { get; set; }
        public Guid BillToId { get; set; }
        public Guid? BookingId { get; set; }
        public string BookingNumber { get; set; }
        public Guid? CarrierAddressId { get; set; }
        public Guid? CarrierId { get; set; }
        public string ContainerNumber { get; set; }
        public Guid ContractHeadId { get; set; }
        public Guid CreatedByUserId { get; set; }
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Joins the calendar day of DayDelivered with the clock time of TimeDelivered, dropping
        /// the date part of TimeDelivered and any fraction of a second. Returns null unless both
        /// are set; for example, a day with a cleared time yields null.
        /// </summary>
        public DateTime? DateDelivered
        {
            get
            {
                if (!DayDelivered.HasValue || !TimeDelivered.HasValue)
                {
                    return null;
                }
                var day = DayDelivered.Value;
                var time = TimeDelivered.Value.TimeOfDay;

                return new DateTime(day.Year, day.Month, day.Day,
                                    time.Hours, time.Minutes, time.Seconds);
            }
        }

        public DateTime? DateShipped { get; set; }

        public string DateShippedDisplay
        {
            get
            {
                return DateShipped != null ? DateShipped.Value.ToShortDateString() : "";
            }
        }

        public DateTime? DayDelivered
        {
            get { return _dayDelivered; }
            set
            {
                _dayDelivered = value;
                // Picking a day while no time is set seeds TimeDelivered with that day and the
                // current clock time to the second, so DateDelivered becomes non-null at once. An
                // existing time is kept, and setting the day to null leaves the time unchanged.
                if (_dayDelivered.HasValue &&
                    !TimeDelivered.HasValue)
                {
                    var d = _dayDelivered.Value;
                    // Goes through the TimeDelivered setter, which raises its own notices for
                    // TimeDelivered and DateDelivered.
                    TimeDelivered = new DateTime(d.Year, d.Month, d.Day,
                                                 DateTime.Now.TimeOfDay.Hours,
                                                 DateTime.Now.TimeOfDay.Minutes,
                                                 DateTime.Now.TimeOfDay.Seconds);
                }

                NotifyChanged("DayDelivered");
                // DateDelivered has no setter and is derived from this value, so bindings to it
                // depend on this notice.
                NotifyChanged("DateDelivered");
            }
        }

        public decimal DeliveredAmount
        {
            get { return _deliveredAmount; }
            set
            {
                _deliveredAmount = value;
                NotifyChanged("DeliveredAmount");
                // DeliveredAmountDisplay is formatted from this amount, so its notice is raised
                // here as well.
                NotifyChanged("DeliveredAmountDisplay");
            }
        }

        public string DeliveryVehicleIdNumber { get; set; }
        public string Description { get; set; }
        public string DriverName { get; set; }
        public Guid? FreightOnBoardUdlvId { get; set; }
        public Guid? FreightTermsUdlvId { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal GrossWeightDisplay { get; set; }
        public Guid Id { get; set; }
        public string InternalInvoiceNumber { get; set; }

        public string InternalShipmentNumber { get; set; }

        public string DeliveredAmountDisplay
        {
            // Math.Round uses banker's rounding by default, so 12.345 shows as 12.34 and 12.355 as
            // 12.36. The format then pads to two places, so 5 shows as 5.00.
            get { return string.Format("{0:0.00}", Math.Round(DeliveredAmount, 2)); }
        }
        public Guid? InvoiceHeadId 
        {
            get
            {
                return _invoiceHeadId;
            }
            set
            {
                _invoiceHeadId = value;
                // BillEnabled depends on whether this value is present, so its notice is raised
                // here.
                NotifyChanged("BillEnabled");
            }
        }

        

        public long? InvoiceNumber { get; set; }
        public DateTime? ManifestDate { get; set; }
        public decimal MillNetWeight { get; set; }
        public string MillTicket { get; set; }
        public decimal NetWeight { get; set; }
        public decimal NetWeightDisplay
        {
            // The getter rounds to four places on every read, while the setter stores the raw
            // value and raises no notice; for example, 1.23456 is read back as 1.2346.
            get { return Math.Round(_netWeightDisplay, 4); }
            set { _netWeightDisplay = value; }
        }
        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            set
            {
                _extendedAmount = value;
                NotifyChanged("ExtendedAmount");
                // ShipmentCostDisplay is formatted from this amount in the same way
                // DeliveredAmountDisplay is formatted from DeliveredAmount.
                NotifyChanged("ShipmentCostDisplay");
            }
        }
        public string OrderNumber { get; set; }
        public Guid? PackListHeadId { get; set; }
        public decimal ScaleGrossWeight { get; set; }
        public decimal ScaleNetWeight { get; set; }
        public decimal ScaleTareWeight { get; set; }
        public string SealNumber { get; set; }
        public Guid? ShipFromId 
        {
            get
            {
                return _shipFromId;
            }
            set
            {
                _shipFromId = value;
                // HasShipFromCustomer is derived from this value, and the command refresh below
                // makes the ticket association action re-query it.
                NotifyChanged("HasShipFromCustomer");
                
                // During construction ShipFromId is set before TicketAssociationCommand exists, so
                // the command can still be null here.
                if (TicketAssociationCommand != null)
                {
                    TicketAssociationCommand.InvalidateCanExecute();
                }
            }
        }
        public string ShipmentCostDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(ExtendedAmount, 2)); }
        }
        /// <summary>
        /// The constructor starts this as an empty list; replacing the list raises no change
        /// notice.
        /// </summary>
        public List<ShipmentItemDataModel> ShipmentItems { get; set; }

        public long ShipmentNumber
        {
            get { return _shipmentNumber; }
            set
            {
                _shipmentNumber = value;
                NotifyChanged("ShipmentNumber");
            }
        }

        public ShipmentStatus ShipmentStatus
        {
            get { return _shipmentStatus; }
            set
            {
                _shipmentStatus = value;
                // BillEnabled depends on the status being Open, so its notice is raised here.
                NotifyChanged("BillEnabled");
            }
        }

        public ContractShipmentType ShipmentType { get; set; }
        public Guid? ShipToAddressId { get; set; }
        public string ShipToContact { get; set; }
        public Guid ShipToId { get; set; }
        public string ShipToOrderNumber { get; set; }
        public Guid? ShipViaUdlvId { get; set; }
        public decimal TareWeight { get; set; }
        public decimal TareWeightDisplay { get; set; }

        public DateTime? TimeDelivered 
        {
            get
            {
                return _timeDelivered;
            }
            set
            {
                // A full DateTime is stored, but DateDelivered uses only its time of day.
                _timeDelivered = value;
                NotifyChanged("TimeDelivered");
                NotifyChanged("DateDelivered");
            }
        }
        public decimal TotalExtendedAmount { get; set; }
        public string UnitOfMeasure { get; set; }
        public Guid UnitOfMeasureId { get; set; }
        public Guid YardId { get; set; }
        public Guid? TicketHeadId { get; set; }

        public bool HasShipFromCustomer
        {
            // Read fresh from ShipFromId on each access; it serves as the can-execute test of
            // TicketAssociationCommand.
            get { return ShipFromId.IsValid(); }
        }

        public CODE.Framework.Wpf.Mvvm.ViewAction TicketAssociationCommand { get; set; }

        public decimal FreightCost
        {
            get { return _freightCost; }
            set
            {
                _freightCost = value;
                NotifyChanged("FreightCost");
            }
        }

        #endregion

        private void OpenShipmentToTicketAssociation()
        {
            // Repeats the ship-from check, so the action is not requested without a ship-from
            // value whatever the caller.
            if (!ShipFromId.HasValue)
            {
                return;
            }
            // Passes the header Id and the ship-from value, under the names ShipmentHeadId and
            // CustomerAddressId, to the ShipmentToTicketAssociation action of the Shipping
            // controller.
            CODE.Framework.Wpf.Mvvm.Controller.Action("Shipping", "ShipmentToTicketAssociation",
                                                      new
                                                      {
                                                          ShipmentHeadId = Id,
                                                          CustomerAddressId = ShipFromId
                                                      });
        }
        public string TicketAssociationRequirement
        {
            // Read from the text options on every access; the text is not cached.
            get { return BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ShipmentsShipFromIsRequiredToDisplay); }
        }
    }
}
