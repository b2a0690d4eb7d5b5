/*
 * Defines the request and response messages for locking trips and work orders. They cover checking
 * who holds a lock, taking and releasing a lock on one item, releasing all locks, and listing the
 * items currently locked. Trip and work order messages mirror each other field for field, so a
 * change to one side usually belongs on the other as well. Each lock call reports its outcome
 * through ItemLockEnum, and the check responses also name the holder's user and workstation.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTripLockRequest : BaseRequest
    {
        public CheckTripLockRequest()
        {
            Id = Guid.Empty;
            // TimeLimit is a double that starts at 4 unless the caller overrides it. The work
            // order check request uses the same default, so the two stay consistent only if both
            // are changed together.
            TimeLimit = 4;
        }

        /// <summary>
        /// Guid.Empty marks an id the caller has not yet set; every single-item lock message in
        /// this file starts the same way.
        /// </summary>
        [DataMember(IsRequired = true)] public Guid Id { get; set; }
        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }
    }

    public class CheckTripLockResponse : BaseResponse
    {
        public CheckTripLockResponse()
        {
            // Holder fields start as empty strings rather than null, so a response built in code
            // that never fills them still yields empty text instead of null.
            LockedBy = string.Empty;
            LockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string LockedBy { get; set; }
        [DataMember(IsRequired = true)] public string LockedWorkstation { get; set; }
        /// <summary>
        /// The constructor does not set this outcome, so it holds the enum's zero value until the
        /// service assigns one.
        /// </summary>
        [DataMember(IsRequired = true)] public ItemLockEnum ItemLockEnum { get; set; }
    }

    public class LockTripRequest : BaseRequest
    {
        public LockTripRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid Id { get; set; }
    }

    public class LockTripResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum ItemLockEnum { get; set; }
    }

    public class UnlockTripRequest : BaseRequest
    {
        public UnlockTripRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid Id { get; set; }
    }

    public class UnlockTripResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum ItemLockEnum { get; set; }
    }

    /// <summary>
    /// Adds no fields of its own, so the request is only what BaseRequest carries, and the paired
    /// response adds nothing to BaseResponse.
    /// </summary>
    public class UnlockAllTripsRequest : BaseRequest
    {
        public UnlockAllTripsRequest()
        {
        }
    }

    public class UnlockAllTripsResponse : BaseResponse
    {
    }

    public class CheckWorkOrderLockRequest : BaseRequest
    {
        public CheckWorkOrderLockRequest()
        {
            Id = Guid.Empty;
            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)] public Guid Id { get; set; }
        [DataMember(IsRequired = true)] public double TimeLimit { get; set; }
    }

    public class CheckWorkOrderLockResponse : BaseResponse
    {
        public CheckWorkOrderLockResponse()
        {
            LockedBy = string.Empty;
            LockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)] public string LockedBy { get; set; }
        [DataMember(IsRequired = true)] public string LockedWorkstation { get; set; }
        [DataMember(IsRequired = true)] public ItemLockEnum ItemLockEnum { get; set; }
    }

    public class LockWorkOrderRequest : BaseRequest
    {
        public LockWorkOrderRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid Id { get; set; }
    }

    public class LockWorkOrderResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum ItemLockEnum { get; set; }
    }

    public class UnlockWorkOrderRequest : BaseRequest
    {
        public UnlockWorkOrderRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid Id { get; set; }
    }

    public class UnlockWorkOrderResponse : BaseResponse
    {
        [DataMember(IsRequired = true)] public ItemLockEnum ItemLockEnum { get; set; }
    }

    public class UnlockAllWorkOrdersRequest : BaseRequest
    {
        public UnlockAllWorkOrdersRequest()
        {
        }
    }

    public class UnlockAllWorkOrdersResponse : BaseResponse
    {
    }

    public class GetAllLockedWorkOrdersRequest : BaseRequest
    {
        public GetAllLockedWorkOrdersRequest()
        {
        }
    }

    public class GetAllLockedWorkOrdersResponse : BaseResponse
    {
        public GetAllLockedWorkOrdersResponse()
        {
            // The list starts empty, so a code-built response with no locked work orders
            // serializes an empty collection rather than null; the locked trips response below
            // follows the same rule.
            LockedWorkOrders = new System.Collections.Generic.List<WorkOrderUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<WorkOrderUnlockViewerInformation> LockedWorkOrders { get; set; }
    }

    public class GetAllLockedTripsRequest : BaseRequest
    {
        public GetAllLockedTripsRequest()
        {
        }
    }

    public class GetAllLockedTripsResponse : BaseResponse
    {
        public GetAllLockedTripsResponse()
        {
            LockedTrips = new System.Collections.Generic.List<TripUnlockViewerInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<TripUnlockViewerInformation> LockedTrips { get; set; }
    }
}
