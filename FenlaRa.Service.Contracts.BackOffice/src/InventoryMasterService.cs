/*
 * Defines the messages for saving display data, saving, searching and pricing inventory records.
 * SaveInventoryItemRequest extends SessionUpdateRequest and tags itself with the Inventory session
 * item type in its constructor, while the other requests extend BaseRequest.
 * GetInventoryForPriceOnly and SaveInventoryPrices both move a List<InventoryPriceInformation>, so
 * a price list read by one can be edited and sent back through the other. Constructors fill every
 * collection, string and nested object, so a new message has no null members except the nullable
 * YardId.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveInventoryDisplayRequest : BaseRequest
    {
        public SaveInventoryDisplayRequest()
        {
            Inventory = new List<InventoryDisplayInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryDisplayInformation> Inventory { get; set; } 
    }
    public class SaveInventoryDisplayResponse : BaseResponse
    {
    }

    public class SaveInventoryItemRequest : SessionUpdateRequest
    {
        public SaveInventoryItemRequest()
        {
            InventoryItem = new InventoryInformation();
            // Stamps the request with the Inventory kind, cast to int, so a caller does not have
            // to set it by hand.
            this.SessionItemType = (int)BackOffice.SessionItemType.Inventory;
        }

        [DataMember(IsRequired = true)]
        public InventoryInformation InventoryItem { get; set; }
    }

    public class SaveInventoryItemResponse : BaseResponse
    {
    }

    public class SearchInventoryRequest : BaseRequest
    {
        public SearchInventoryRequest()
        {
            ParentOnly = false;
            // SearchText defaults to an empty string rather than null, and Yards defaults to an
            // empty list.
            SearchText = string.Empty;
            Yards = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public bool ParentOnly { get; set; }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }

    public class SearchInventoryResponse : BaseResponse
    {
        public SearchInventoryResponse()
        {
            InventoryList = new List<InventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryList { get; set; }
    }

    public class GetInventoryForShippingMenuRequest : BaseRequest
    {
        public GetInventoryForShippingMenuRequest()
        {
            // Id stays Guid.Empty until the caller assigns the record to look up.
            Id = Guid.Empty;
            // BeginningDate and CurrentDate each get their own DateHelper.Now() call, so the two
            // defaults can differ by the time between the calls. Both are fixed when the object is
            // constructed, not when it is sent.
            BeginningDate = DateHelper.Now();
            DisplayUom = string.Empty;
            CurrentDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }
        [DataMember(IsRequired = true)]
        public string DisplayUom { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime CurrentDate { get; set; }
    }

    public class GetInventoryForShippingMenuResponse : BaseResponse
    {
        public GetInventoryForShippingMenuResponse()
        {
            InventoryItem = new InventoryShippingMenuInformation();
        }

        [DataMember(IsRequired = true)]
        public InventoryShippingMenuInformation InventoryItem { get; set; }
    }

    public class GetInventoryForPriceOnlyRequest : BaseRequest
    {
        public GetInventoryForPriceOnlyRequest()
        {
            // YardId is a Guid? that starts null, unlike the Guid.Empty defaults used elsewhere.
            // Having no yard is expressed as null.
            YardId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid? YardId { get; set; }
    }

    public class GetInventoryForPriceOnlyResponse : BaseResponse
    {
        public GetInventoryForPriceOnlyResponse()
        {
            InventoryPriceList = new List<InventoryPriceInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryPriceInformation> InventoryPriceList { get; set; }
    }

    public class SaveInventoryPricesRequest : BaseRequest
    {
        public SaveInventoryPricesRequest()
        {
            // Uses the same element type as GetInventoryForPriceOnlyResponse.InventoryPriceList,
            // so that list can be passed straight in.
            InventoryPriceList = new List<InventoryPriceInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryPriceInformation> InventoryPriceList { get; set; }
    }

    public class SaveInventoryPricesResponse : BaseResponse
    {
    }
}
