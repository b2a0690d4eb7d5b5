/*
 * Response contracts matching the lock requests, all derived from BaseResponse. Check*LockResponse
 * classes return an ItemLockEnum plus a locked-by string and a workstation string, with both
 * strings started at string.Empty. GetAllLocked*Response classes each return one list of viewer
 * entries, created empty. Lock*Response classes and UnlockBookingResponse return only an
 * ItemLockEnum. UnlockAll*Response classes add nothing to BaseResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckBookingLockResponse : BaseResponse
    {
        public CheckBookingLockResponse()
        {
            // Empty strings rather than null, so a new instance can be read without a null check.
            // GetShipmentForEditResponse starts its matching fields at null instead.
            BookingLockedBy = string.Empty;

            BookingLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string BookingLockedBy { get; set; }

        /// <summary>
        /// Named BookingLockedWorkstation here, while GetShipmentForEditResponse uses
        /// ShipmentLockedOnWorkstation for the same kind of value.
        /// </summary>
        [DataMember(IsRequired = true)] public string BookingLockedWorkstation { get; set; }

        /// <summary>
        /// Not set in the constructor, so it starts at default(ItemLockEnum), i.e. zero.
        /// GetShipmentForEditResponse, by contrast, sets ItemIsNotLocked explicitly.
        /// </summary>
        [DataMember(IsRequired = true)] public ItemLockEnum BookingLockEnum { get; set; }
    }

    /// <summary>
    /// Same shape as CheckBookingLockResponse, with PackList-prefixed members. The shipment and
    /// both transfer Check responses below follow the same pattern, including the lock enum left at
    /// its zero default.
    /// </summary>
    public class CheckPackListLockResponse : BaseResponse
    {
        public CheckPackListLockResponse()
        {
            PackListLockedBy = string.Empty;

            PackListLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string PackListLockedBy { get; set; }

        [DataMember(IsRequired = true)] public string PackListLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)] public ItemLockEnum PackListLockEnum { get; set; }
    }

    public class CheckShipmentLockResponse : BaseResponse
    {
        public CheckShipmentLockResponse()
        {
            ShipmentLockedBy = string.Empty;

            ShipmentLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string ShipmentLockedBy { get; set; }

        [DataMember(IsRequired = true)] public string ShipmentLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)] public ItemLockEnum ShipmentLockEnum { get; set; }
    }

    public class CheckTransferReceivedLockResponse : BaseResponse
    {
        public CheckTransferReceivedLockResponse()
        {
            TransferReceivedLockedBy = string.Empty;

            TransferReceivedLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string TransferReceivedLockedBy { get; set; }

        [DataMember(IsRequired = true)] public string TransferReceivedLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)] public ItemLockEnum TransferReceivedLockEnum { get; set; }
    }

    public class CheckTransferSentLockResponse : BaseResponse
    {
        public CheckTransferSentLockResponse()
        {
            TransferSentLockedBy = string.Empty;

            TransferSentLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string TransferSentLockedBy { get; set; }

        [DataMember(IsRequired = true)] public string TransferSentLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)] public ItemLockEnum TransferSentLockEnum { get; set; }
    }

    /// <summary>
    /// The four GetAllLocked responses each wrap one list of their own viewer type, created empty
    /// by the constructor so a new instance never holds null there.
    /// </summary>
    public class GetAllLockedBookingsResponse : BaseResponse
    {
        public GetAllLockedBookingsResponse()
        {
            LockedBookings = new List<BookingUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)] public List<BookingUnlockViewerInformation> LockedBookings { get; set; }
    }

    public class GetAllLockedPackListsResponse : BaseResponse
    {
        public GetAllLockedPackListsResponse()
        {
            LockedPackLists = new List<PackListUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)] public List<PackListUnlockViewerInformation> LockedPackLists { get; set; }
    }

    public class GetAllLockedShipmentsResponse : BaseResponse
    {
        public GetAllLockedShipmentsResponse()
        {
            LockedShipments = new List<ShipmentUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentUnlockViewerInformation> LockedShipments { get; set; }
    }

    public class GetAllLockedTransferSentResponse : BaseResponse
    {
        public GetAllLockedTransferSentResponse()
        {
            // The property is named LockedTransfers, even though the class and its element type
            // use the TransferSent naming.
            LockedTransfers = new List<TransferSentUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)] public List<TransferSentUnlockViewerInformation> LockedTransfers { get; set; }
    }

    /// <summary>
    /// No constructor here, so the only member, BookingLockEnum, starts at default(ItemLockEnum).
    /// The other Lock responses and UnlockBookingResponse behave the same way.
    /// </summary>
    public class LockBookingResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum BookingLockEnum { get; set; }
    }

    public class LockPackListResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum PackListLockEnum { get; set; }
    }

    public class LockShipmentResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum ShipmentLockEnum { get; set; }
    }

    public class LockTransferReceivedResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum TransferReceivedLockEnum { get; set; }
    }

    public class LockTransferSentResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum TransferSentLockEnum { get; set; }
    }

    /// <summary>
    /// UnlockAll responses carry only what BaseResponse holds.
    /// </summary>
    public class UnlockAllBookingsResponse : BaseResponse
    {
    }

    public class UnlockAllPackListsResponse : BaseResponse
    {
    }

    public class UnlockAllShipmentsResponse : BaseResponse
    {
    }

    public class UnlockAllTransferSentResponse : BaseResponse
    {
    }

    /// <summary>
    /// Unlike the UnlockAll responses, the single-booking unlock returns a lock state.
    /// </summary>
    public class UnlockBookingResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum BookingLockEnum { get; set; }
    }
}
