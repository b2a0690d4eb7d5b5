/*
 * Defines the request and response messages for saving inventory adjustments, either from lists of
 * source record ids (shipping items, transfer items, transfer receivables) or from a batch of
 * adjustment objects. Each request derives from BaseRequest and each response from BaseResponse,
 * and every property is a DataMember marked IsRequired. Constructors give collections empty lists
 * and flags false, so a newly built message can be filled in place.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Adds nothing to BaseResponse, so a caller gets only the base members back.
    /// </summary>
    public class SaveInventoryAdjustmentFromLineItemResponse : BaseResponse
    {
    }

    public class SaveInventoryAdjustmentFromShippingItemRequest : BaseRequest
    {
        public SaveInventoryAdjustmentFromShippingItemRequest()
        {
            ShippingItemIds = new List<Guid>();
            // VoidExisting starts false. The three from-source requests share this shape of an id
            // list plus a flag, and they use the same defaults.
            VoidExisting = false;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> ShippingItemIds { get; set; }
        [DataMember(IsRequired = true)]
        public bool VoidExisting { get; set; }
    }

    public class SaveInventoryAdjustmentFromShippingItemResponse : BaseResponse
    {
        public SaveInventoryAdjustmentFromShippingItemResponse()
        {
            // Created here so InventoryAdjustment is not null on a freshly built response. The two
            // transfer responses below carry no such member.
            InventoryAdjustment = new InventoryAdjustmentInformation();
        }

        [DataMember(IsRequired = true)]
        public InventoryAdjustmentInformation InventoryAdjustment { get; set; }
    }

    public class SaveInventoryAdjustmentFromTransferItemRequest : BaseRequest
    {
        public SaveInventoryAdjustmentFromTransferItemRequest()
        {
            TransferItemIds = new List<Guid>();
            VoidExisting = false;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> TransferItemIds { get; set; }
        [DataMember(IsRequired = true)]
        public bool VoidExisting { get; set; }
    }

    public class SaveInventoryAdjustmentFromTransferItemResponse : BaseResponse
    {
    }

    public class SaveInventoryAdjustmentFromTransferReceivableRequest : BaseRequest
    {
        public SaveInventoryAdjustmentFromTransferReceivableRequest()
        {
            TransferReceivableIds = new List<Guid>();
            VoidExisting = false;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> TransferReceivableIds { get; set; }
        [DataMember(IsRequired = true)]
        public bool VoidExisting { get; set; }
    }

    public class SaveInventoryAdjustmentFromTransferReceivableResponse : BaseResponse
    {
    }

    public class SaveInventoryAdjustmentsRequest : BaseRequest
    {
        public SaveInventoryAdjustmentsRequest()
        {
            InventoryAdjustments = new List<InventoryAdjustmentInformation>();
            // TransactionNumber is a long that stays 0 until the caller assigns one.
            TransactionNumber = 0;
        }

        [DataMember(IsRequired = true)]
        public List<InventoryAdjustmentInformation> InventoryAdjustments { get; set; }
        [DataMember(IsRequired = true)]
        public long TransactionNumber { get; set; } 
    }

    public class SaveInventoryAdjustmentsResponse : BaseResponse
    {
        public SaveInventoryAdjustmentsResponse()
        {
            // Null by default, unlike the other reference members in these messages, so a reader
            // has to check it before use even though it is marked IsRequired.
            InventoryAdjustmentLockInfo = null;
        }

        [DataMember(IsRequired = true)]
        public InventoryAdjustmentLockInformation InventoryAdjustmentLockInfo { get; set; }

    }
}
