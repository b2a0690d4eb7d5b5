/*
 * Request contracts for item locking, all derived from BaseRequest. Check*LockRequest classes
 * carry one item id plus a TimeLimit, for bookings, pack lists, shipments, received transfers and
 * sent transfers. Lock*Request classes carry just the id, for the same five kinds.
 * GetAllLocked*Request and UnlockAll*Request classes carry no fields and exist for bookings, pack
 * lists, shipments and sent transfers. UnlockBookingRequest names a single booking.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Check request for a booking. The other four Check classes repeat this shape, each with its
    /// own id field.
    /// </summary>
    public class CheckBookingLockRequest : BaseRequest
    {
        public CheckBookingLockRequest()
        {
            BookingId = Guid.Empty;

            // TimeLimit defaults to 4 in every Check request here. It is a double, so callers can
            // send fractional values.
            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)] public Guid BookingId { get; set; }

        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }
    }

    public class CheckPackListLockRequest : BaseRequest
    {
        public CheckPackListLockRequest()
        {
            PackListId = Guid.Empty;

            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)] public Guid PackListId { get; set; }

        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }
    }

    public class CheckShipmentLockRequest : BaseRequest
    {
        public CheckShipmentLockRequest()
        {
            ShipmentId = Guid.Empty;

            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)] public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }
    }

    /// <summary>
    /// In the two transfer Check classes, TimeLimit is declared before the id. This is the reverse
    /// of the booking, pack list and shipment Check classes, but each still carries the same two
    /// members.
    /// </summary>
    public class CheckTransferReceivedLockRequest : BaseRequest
    {
        public CheckTransferReceivedLockRequest()
        {
            TransferReceivedId = Guid.Empty;

            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }

        [DataMember(IsRequired = true)] public Guid TransferReceivedId { get; set; }
    }

    public class CheckTransferSentLockRequest : BaseRequest
    {
        public CheckTransferSentLockRequest()
        {
            TransferSentId = Guid.Empty;

            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }

        [DataMember(IsRequired = true)] public Guid TransferSentId { get; set; }
    }

    /// <summary>
    /// Carries nothing beyond BaseRequest, and the empty constructor sets no fields. The same holds
    /// for the other GetAllLocked and UnlockAll requests below.
    /// </summary>
    public class GetAllLockedBookingsRequest : BaseRequest
    {
        public GetAllLockedBookingsRequest()
        {
        }
    }

    public class GetAllLockedPackListsRequest : BaseRequest
    {
        public GetAllLockedPackListsRequest()
        {
        }
    }

    public class GetAllLockedShipmentsRequest : BaseRequest
    {
        public GetAllLockedShipmentsRequest()
        {
        }
    }

    public class GetAllLockedTransferSentRequest : BaseRequest
    {
        public GetAllLockedTransferSentRequest()
        {
        }
    }

    /// <summary>
    /// Lock requests carry only the item id, with no TimeLimit, unlike the Check requests. Each
    /// starts its id at Guid.Empty.
    /// </summary>
    public class LockBookingRequest : BaseRequest
    {
        public LockBookingRequest()
        {
            BookingId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid BookingId { get; set; }
    }

    public class LockPackListRequest : BaseRequest
    {
        public LockPackListRequest()
        {
            PackListId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid PackListId { get; set; }
    }

    public class LockShipmentRequest : BaseRequest
    {
        public LockShipmentRequest()
        {
            ShipmentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid ShipmentId { get; set; }
    }

    public class LockTransferReceivedRequest : BaseRequest
    {
        public LockTransferReceivedRequest()
        {
            TransferReceivedId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid TransferReceivedId { get; set; }
    }

    public class LockTransferSentRequest : BaseRequest
    {
        public LockTransferSentRequest()
        {
            TransferSentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid TransferSentId { get; set; }
    }

    /// <summary>
    /// UnlockAll requests, like the GetAllLocked ones, name no item and add no fields.
    /// </summary>
    public class UnlockAllBookingsRequest : BaseRequest
    {
        public UnlockAllBookingsRequest()
        {
        }
    }

    public class UnlockAllPackListsRequest : BaseRequest
    {
        public UnlockAllPackListsRequest()
        {
        }
    }

    public class UnlockAllShipmentsRequest : BaseRequest
    {
        public UnlockAllShipmentsRequest()
        {
        }
    }

    public class UnlockAllTransferSentRequest : BaseRequest
    {
        public UnlockAllTransferSentRequest()
        {
        }
    }

    /// <summary>
    /// The only single-item unlock request in this file. It names a booking by id, which starts at
    /// Guid.Empty.
    /// </summary>
    public class UnlockBookingRequest : BaseRequest
    {
        public UnlockBookingRequest()
        {
            BookingId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid BookingId { get; set; }
    }
}
