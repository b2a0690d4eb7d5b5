/*
 * Defines the contract messages. They cover copying a contract, fetching the lookup lists selected
 * by GetContractComboListsRequest, reading shipment contract data starting from either a shipment
 * or a contract, reading the items a shipment can draw from a contract, reading one contract item,
 * and reading a contract together with its shipments, pack lists and invoices. GetContractRequest
 * is the only request that derives from SessionUpdateRequest; the others derive from BaseRequest.
 * Constructors set ids to Guid.Empty, flags to false and collections to empty lists.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    #region references
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    #endregion
    
    public class CopyContractRequest : BaseRequest
    {
        public CopyContractRequest() { ContractId = Guid.Empty; }
        
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }
    }

    public class CopyContractResponse : BaseResponse
    {
        /// <summary>
        /// A reply that never sets NewContractId still reads as Guid.Empty, which a caller can tell
        /// apart from a real id for the copy.
        /// </summary>
        public CopyContractResponse() { NewContractId = Guid.Empty; }
        
        [DataMember(IsRequired = true)]
        public Guid NewContractId { get; set; }
    }


    //---------------------------------
    // GET CONTRACT LISTS
    //---------------------------------
	public class GetContractComboListsRequest : BaseRequest
    {
        /// <summary>
        /// All four Include flags start false and RequestList starts empty, so a request sent
        /// unchanged names no optional list at all.
        /// </summary>
        public GetContractComboListsRequest()
        {
            RequestList = new List<UserDefinedType>();
            IncludeYards = false;
            IncludeUnits = false;
            IncludePaymentTerms = false;
            IncludeCurrency = false;
        }
        
        [DataMember(IsRequired = true)]
        public bool IncludePaymentTerms { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeUnits { get; set; }

        /// <summary>
        /// The flags for yards, units, payment terms and currency correspond by name to YardList,
        /// CommodityUnits, PaymentTerms and CurrencyList in the response. The remaining response
        /// lists have no flag here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeYards { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedType> RequestList { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeCurrency { get; set; }
	}

	public class GetContractComboListsResponse : BaseResponse
    {
        public GetContractComboListsResponse()
        {
            // All ten lists are created empty, so a response built in code holds no null list,
            // whichever of them end up filled.
            ContractTypes = new List<UserDefinedListValueQuickInformation>();
            Traders = new List<UserDefinedListValueQuickInformation>();
            PaymentTerms = new List<PaymentTermListInformation>();
            FreightOnBoardTypes = new List<UserDefinedListValueQuickInformation>();
            FreightTerms = new List<UserDefinedListValueQuickInformation>();
            BillOfLadingTypes = new List<UserDefinedListValueQuickInformation>();
            ShipViaTypes = new List<UserDefinedListValueQuickInformation>();
            YardList = new List<YardListInformation>();
            CommodityUnits = new List<CommodityUnitListInformation>();
		    CurrencyList = new List<CurrencyInformation>();
        }
        
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> BillOfLadingTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<CommodityUnitListInformation> CommodityUnits { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> ContractTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> FreightOnBoardTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> FreightTerms { get; set; }

        [DataMember(IsRequired = true)]
        public List<PaymentTermListInformation> PaymentTerms { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> ShipViaTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Traders { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        [DataMember(IsRequired = true)]
        public List<CurrencyInformation> CurrencyList { get; set; }
    }



    
    
    public class GetContractFromShipmentRequest : BaseRequest
    {
        /// <summary>
        /// Looks up contract data starting from a shipment. GetContractForShipmentInfoRequest
        /// reaches the same ShipmentContractInformation shape starting from a contract id instead.
        /// </summary>
        public GetContractFromShipmentRequest() { ShipmentId = Guid.Empty; YardId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetContractFromShipmentResponse : BaseResponse
    {
        public GetContractFromShipmentResponse() { ShipmentContractData = new ShipmentContractInformation(); }

        [DataMember(IsRequired = true)]
        public ShipmentContractInformation ShipmentContractData { get; set; }
    }


    
    public class GetContractForShipmentInfoRequest : BaseRequest
    {
        public GetContractForShipmentInfoRequest() { ContractId = Guid.Empty; YardId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetContractForShipmentInfoResponse : BaseResponse
    {
        public GetContractForShipmentInfoResponse()
        {    
            ShipmentContractData = new ShipmentContractInformation();
        }

        [DataMember(IsRequired = true)]
        public ShipmentContractInformation ShipmentContractData { get; set; }
    }

    
    public class GetContractItemsForShipmentRequest : BaseRequest
    {
        /// <summary>
        /// Keyed by ContractId and YardId like the request above. It returns the contract's item
        /// list rather than its header data.
        /// </summary>
        public GetContractItemsForShipmentRequest() { ContractId = Guid.Empty; YardId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetContractItemsForShipmentResponse : BaseResponse
    {
        public GetContractItemsForShipmentResponse()
        {
            ContractItems = new List<ContractItemListInformation>();
            // Starts false, so a reply that leaves it unset reads as not allowing additional
            // materials.
            AllowAdditionalMaterials = false;
        }

        [DataMember(IsRequired = true)]
        public List<ContractItemListInformation> ContractItems { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowAdditionalMaterials { get; set; }
    }


    
    public class GetContractItemRequest : BaseRequest
    {
        public GetContractItemRequest() { ContractItemId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }
    }

    public class GetContractItemResponse : BaseResponse
    {
        /// <summary>
        /// Returns one item in the same ContractItemListInformation shape that
        /// GetContractItemsForShipmentResponse lists.
        /// </summary>
        public GetContractItemResponse() { ContractItem = new ContractItemListInformation(); }

        [DataMember(IsRequired = true)]
        public ContractItemListInformation ContractItem { get; set; }
    }


    
    
    
    public class GetContractRequest : SessionUpdateRequest
    {
        /// <summary>
        /// HeaderOnly starts false. SessionItemType is set to 1 here, unlike the 11 that the
        /// container requests set.
        /// </summary>
        public GetContractRequest() { Id = Guid.Empty; HeaderOnly = false; SessionItemType = 1; }
        
        [DataMember(IsRequired = true)]
        public bool HeaderOnly { get; set; }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    public class GetContractResponse : BaseResponse
    {
        public GetContractResponse()
        {
            // The contract head and its shipment, pack list and invoice lists all start empty. A
            // response built in code therefore holds no null member, even when only the head gets
            // filled.
            Contract = new ContractHeadInformation();
            Shipments = new List<ShipmentHeadInformation>();
            PackLists = new List<PackListHeadInformation>();
            Invoices = new List<InvoiceInformation>();
        }
        
        [DataMember(IsRequired = true)]
        public ContractHeadInformation Contract { get; set; }

        [DataMember(IsRequired = true)]
        public List<InvoiceInformation> Invoices { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListHeadInformation> PackLists { get; set; }

        [DataMember(IsRequired = true)]
        public List<ShipmentHeadInformation> Shipments { get; set; }
    }

}
