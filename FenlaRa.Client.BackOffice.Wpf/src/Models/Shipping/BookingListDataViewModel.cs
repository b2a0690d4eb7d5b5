using System;
using CODE.Framework.Wpf.Mvvm;
using Standard = CODE.Framework.Wpf.Mvvm.StandardViewModel;

using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// ViewModel used to the data in BookingList's Collection
    /// </summary>
    public class BookingListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="BookingListDataViewModel"/> class.
        /// </summary>
        public BookingListDataViewModel()
    {
       // Every instance starts with a fresh Id. Callers that map service data are expected to
       // overwrite it.
       Id = Guid.NewGuid();
              ShipToId = Guid.Empty;
        CreatedByUserId = Guid.Empty;
        BookingNumber = string.Empty;
        DateCreated = DateTime.Now;
        // Default status for a new booking; ShowAll and search overwrite it after mapping.
        Status = BookingStatus.CreatedAwaitingApproval;
        DueDate = null;
        ExpectedShipments = 0;

        YardId = Guid.Empty;
        YardName = string.Empty;
    }

        public Guid ShipToId { get; set; }

        public Guid Id { get; set; }

        public Guid CreatedByUserId { get; set; }

        public string BookingNumber { get; set; }

        public DateTime DateCreated { get; set; }

        public BookingStatus Status { get; set; }

        private int _expectedShipments;
        public int ExpectedShipments
        {
            get
            {
                return _expectedShipments;
            }
            set
            {
                _expectedShipments = value;
                // AvailableShipments is computed, so setters for either input raise its change
                // notification instead of their own.
                NotifyChanged("AvailableShipments");
            }
        }

        private int _shipmentsMade;
        public int ShipmentsMade { get
            {
                return _shipmentsMade;
            }
            set
            {
                _shipmentsMade = value;
                NotifyChanged("AvailableShipments");
            }
        }

        /// <summary>
        /// Can go negative. For example, 3 expected and 5 made shows -2, since there is no clamp.
        /// </summary>
        public int AvailableShipments { get { return ExpectedShipments - ShipmentsMade; } }

        public Guid YardId { get; set; }

        public DateTime? DueDate { get; set; }

        public string YardName { get; set; }

        public string CustomerName { get; set; }



        /// <summary>
        /// The text for this item to show on the first line of a list item
        /// </summary>
        public override string Text1
        {
            get
            {
                return BookingNumber;
            }
        }
        /// <summary>
        /// The text for this item to show on the second line of a list item
        /// </summary>
        public override string Text2
        {
            get
            {
                return CustomerName;
            }
        }

        /// <summary>
        /// The text for this item to show on the third line of a list item
        /// </summary>
        public override string Text3
        {
            get
            {
                // Bookings with no due date show their creation date instead. For example, no
                // DueDate shows "Date: " followed by DateCreated.
                if (DueDate == null)
                    return "Date: "+DateCreated;
                else
                    return "Due: " + DueDate;
            }
        }

        /// <summary>
        /// The text for this item to show on the fourth line of a list item
        /// </summary>
        public override string Text4
        {
            get
            {
                // Throws while rendering if the RemainingShipments text entry is missing, because
                // First is used.
                return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.RemainingShipments).Text + ": " + AvailableShipments;
            }
        }

        /// <summary>
        /// The text for this item to show on the fifth line of a list item
        /// </summary>
        public override string Text5
        {
            get
            {
                return YardName;
            }
        }
    }
}
