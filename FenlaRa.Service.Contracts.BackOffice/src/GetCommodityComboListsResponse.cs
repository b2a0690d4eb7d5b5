/*
 * Reply that bundles eleven lookup lists and a yard count into one message. Seven lists hold
 * UserDefinedListValueQuickInformation, the units and rewards units share
 * CommodityUnitListInformation, the inventory options use InventoryValueQuickInformation, and
 * YardList holds YardListInformation. The constructor creates every list empty, so none is null on
 * a fresh instance and callers can add to them directly.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityComboListsResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityComboListsResponse()
            : base()
        {
            CommodityTypes = new List<UserDefinedListValueQuickInformation>();
            CommodityGroups = new List<UserDefinedListValueQuickInformation>();
            CommodityFormPrintOptions = new List<UserDefinedListValueQuickInformation>();
            CommodityGovernmentMetals = new List<UserDefinedListValueQuickInformation>();
            CommodityGovernmentMetalForms = new List<UserDefinedListValueQuickInformation>();
            PaymentTerms = new List<UserDefinedListValueQuickInformation>();
            // CommodityUnits and RewardsUnits use the same item type, so a list of units built for
            // one fits the other.
            CommodityUnits = new List<CommodityUnitListInformation>();
            RewardsUnits = new List<CommodityUnitListInformation>();
            CommodityQuantities = new List<UserDefinedListValueQuickInformation>();
            CommodityInventoryOptions = new List<InventoryValueQuickInformation>();
            YardList = new List<YardListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CommodityFormPrintOptions { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CommodityGovernmentMetalForms { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CommodityGovernmentMetals { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CommodityGroups { get; set; }

        /// <summary>
        /// Unlike the other option lists here, the inventory options use
        /// InventoryValueQuickInformation rather than UserDefinedListValueQuickInformation.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryValueQuickInformation> CommodityInventoryOptions { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CommodityQuantities { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CommodityTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<CommodityUnitListInformation> CommodityUnits { get; set; }

        [DataMember(IsRequired = true)]
        public List<CommodityUnitListInformation> RewardsUnits { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> PaymentTerms { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        /// <summary>
        /// ActiveYardCount is not set in the constructor, so it starts at 0, the int default. It is
        /// a separate value and is not derived from YardList in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ActiveYardCount { get; set; }
    }
}
