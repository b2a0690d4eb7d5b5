/*
 * Holds one sent inventory transfer as a list tile, with its yards, weights, materials and an
 * expected arrival split into a day part and a time part. The ITile getters build labelled strings
 * from localized text options. ListTransfersToReceive switches them between the destination and
 * expected date and the origin and ship date. A weight conversion visitor enters through Accept
 * and can fill the Converted properties, which raise change notifications, while GrossWeight,
 * TareWeight and NetWeight are plain properties that raise none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class TransferSentListDataModel : ViewModelLite, ITile, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        #region Lifecycle

        public TransferSentListDataModel()
        {
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            OriginationYardName = string.Empty;
            DestinationYardName = string.Empty;

            DateCreated = DateTime.Now;
            TransferNumber = 0;
            DateShipped = null;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            ShipmentType = ContractShipmentType.Truck;
            Materials = new List<string>();
            BookingNumber = string.Empty;
            OrderNumber = string.Empty;
            CarrierName = string.Empty;
            InternalTransferNumber = string.Empty;
            Status = TransferSentStatus.Sent;
            // Assigning through the property runs its setter, which fills TimeExpectedDate with
            // the current time of day because it is still null here, so ExpectedDate combines both
            // parts from the start.
            DayExpectedDate = DateTime.Now;
            BillOfLadingNameUdlvId = null;
            TransferPackListHeadId = null;
        }

        #endregion /Lifecycle

        #region Public Properties

        public Guid? BillOfLadingNameUdlvId { get; set; }

        public Guid? TransferPackListHeadId { get; set; }

        /// <summary>
        /// Takes the date from DayExpectedDate and the hours, minutes and seconds from
        /// TimeExpectedDate, dropping any milliseconds, so a time of 14:30:15.250 gives 14:30:15 on
        /// the chosen day.
        /// </summary>
        public DateTime ExpectedDate
        {
            get
            {
                var day = DayExpectedDate;
                if (!TimeExpectedDate.HasValue)
                {
                    // With no time set, the result is the current moment, and DayExpectedDate is
                    // ignored.
                    return DateTime.Now;
                }
                var time = TimeExpectedDate.Value.TimeOfDay;
                return new DateTime(day.Year, day.Month, day.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        public DateTime DayExpectedDate
        {
            get
            {
                return dayExpectedDate;
            }
            set
            {
                dayExpectedDate = value;

                var day = dayExpectedDate;
                // An existing time is kept, so changing the day never resets a time the user
                // already chose.
                if (!TimeExpectedDate.HasValue)
                {
                    // The default time is the clock's current hours, minutes and seconds, placed
                    // on the new day.
                    TimeExpectedDate = new DateTime(day.Year, day.Month, day.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);
                }

                // ExpectedDate is derived from this day, so bindings to it are told to refresh.
                NotifyChanged("ExpectedDate");
            }
        }

        public DateTime? TimeExpectedDate
        {
            get
            {
                return timeExpectedDate;
            }
            set
            {
                timeExpectedDate = value;
                // A null time is stored, but no change notification is raised for it.
                if (!timeExpectedDate.HasValue)
                {
                    return;
                }

                NotifyChanged("TimeExpectedDate");
                NotifyChanged("ExpectedDate");
            }
        }

        public TransferSentStatus Status { get; set; }

        public string InternalTransferNumber { get; set; }

        /// <summary>
        /// When true, Text2 and Text6 show the origin yard and ship date; when false, the
        /// destination yard and expected date.
        /// </summary>
        public bool ListTransfersToReceive { get; set; }

        public Guid Id { get; set; }

        public Guid YardId { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime? DateShipped { get; set; }

        public decimal GrossWeight { get; set; }

        public decimal TareWeight { get; set; }

        public decimal NetWeight { get; set; }

        public string UnitOfMeasure { get; set; }

        public string ScaleUnitOfMeasure { get; set; }

        public string BookingNumber { get; set; }

        public string OrderNumber { get; set; }

        public ContractShipmentType ShipmentType { get; set; }

        public string Description { get; set; }

        public long TransferNumber { get; set; }

        public string OriginationYardName { get; set; }

        public string DestinationYardName { get; set; }

        public List<string> Materials { get; set; }

        public string CarrierName { get; set; }

        #endregion /Public Properties

        #region Display Properties

        public string MaterialDisplay
        {
            get
            {
                var text = string.Empty;
                // No materials gives an empty string, one gives its name, and more give a count,
                // so three entries show "3 Assigned".
                if (Materials.Any())
                {
                    var count = Materials.Count();
                    if (count == 1)
                    {
                        text = Materials.First();
                    }
                    else
                    {
                        text = string.Format("{0} Assigned", count);
                    }
                }

                return text;
            }
        }

        #region ITile

        public string Text1
        {
            get
            {
                return Description;
            }
        }

        public string Text2
        {
            get
            {
                if (!ListTransfersToReceive)
                {
                    // First throws InvalidOperationException when TextList has no entry for
                    // DestinationLocation; the receive branch instead uses the helper lookup.
                    return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DestinationLocation).Text + ": {0}", DestinationYardName);    
                }

                return string.Format(Helper.GetTextOptionsText(TextBindingName.OriginationLocation) + ": {0}", OriginationYardName);
            }
        }

        public string Text3
        {
            get
            {
                // Shows the converted-free stored net weight and unit, so 1200.5 with unit "lb"
                // reads "<label>: 1200.5/lb".
                return string.Format("{0}: {1}/{2}", Helper.GetTextOptionsText(TextBindingName.Net), NetWeight, UnitOfMeasure);
            }
        }

        public string Text4
        {
            get
            {
                return string.Format(Helper.GetTextOptionsText(TextBindingName.BookingNumber) + ": {0}", BookingNumber);
            }
        }

        public string Text5
        {
            get
            {
                return string.Format(Helper.GetTextOptionsText(TextBindingName.OrderNumber) + ": {0}", OrderNumber);
            }
        }

        public string Text6
        {
            get
            {
                if (!ListTransfersToReceive)
                {
                    // ExpectedDate is formatted with the default DateTime conversion for the
                    // current culture, so both date and time appear, unlike the short date in the
                    // other branch.
                    return string.Format(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExpectedDate).Text + ": {0}", ExpectedDate);
                }

                // A missing ship date leaves the value after the label blank.
                return string.Format(Helper.GetTextOptionsText(TextBindingName.DateShipped) + ": {0}", DateShipped == null ? "" : DateShipped.Value.ToShortDateString());
            }
        }

        public string Text7
        {
            get
            {
                // The enum is formatted by name, for example "Truck" for the default.
                return string.Format(Helper.GetTextOptionsText(TextBindingName.ShipmentType) + ": {0}", ShipmentType);
            }
        }

        public string Text8
        {
            get
            {
                return string.Format(Helper.GetTextOptionsText(TextBindingName.Materials) + ": {0}", MaterialDisplay);
            }
        }

        public string Number1
        {
            get
            {
                return string.Format(Helper.GetTextOptionsText(TextBindingName.InternalTransferNumber) + ": {0}", InternalTransferNumber);
            }
        }

        #endregion /ITile

        /// <summary>
        /// These Converted properties use their own backing fields and are separate from
        /// GrossWeight, TareWeight and NetWeight, so setting one never alters the stored weights.
        /// </summary>
        public decimal ConvertedGross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                NotifyChanged("ConvertedGross");
            }
        }

        public decimal ConvertedTare
        {
            get
            {
                return tare;
            }
            set
            {
                tare = value;
                NotifyChanged("ConvertedTare");
            }
        }

        public decimal ConvertedNet
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                NotifyChanged("ConvertedNet");
            }
        }

        public string ConvertedUnitOfMeasure
        {
            get
            {
                return unitOfMeasure;
            }
            set
            {
                unitOfMeasure = value;
                NotifyChanged("ConvertedUnitOfMeasure");
            }
        }

        /// <summary>
        /// Backing fields for the expected date parts, written only through their property setters
        /// so the notifications above fire.
        /// </summary>
        private DateTime dayExpectedDate;

        private DateTime? timeExpectedDate;

        /// <summary>
        /// Backing field for ConvertedUnitOfMeasure, not for UnitOfMeasure.
        /// </summary>
        private string unitOfMeasure;

        /// <summary>
        /// Passes this instance back to the visitor, so the visitor's Visit overload for this type
        /// decides how the weights are converted and which Converted properties it sets.
        /// </summary>
        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Backing fields for ConvertedNet, ConvertedTare and ConvertedGross; they start at zero
        /// until a visitor or caller sets them.
        /// </summary>
        private decimal net;
        private decimal tare;
        private decimal gross;

        #endregion /Display Properties
    }
}
