using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryComboListsResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryComboListsResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryComboListsResponse()
		{
            // Every list is created empty rather than null, so callers can bind or enumerate any
            // of them even when the request did not ask for that list.
            PackTypes = new List<UserDefinedListValueQuickInformation>();
            CommodityTypes = new List<UserDefinedListValueQuickInformation>();
            // The property name InvenotryReportGroup is part of the data contract as it stands.
            // Renaming it changes the serialized member name that clients expect.
            InvenotryReportGroup = new List<UserDefinedListValueQuickInformation>();
            GlAccountTypes = new List<UserDefinedListValueQuickInformation>();
            AdjustmentReasons = new List<UserDefinedListValueQuickInformation>();
            // YardList and CommodityUnits are created empty even when IncludeYards or IncludeUnits
            // was false in the request, so they are never null.
            YardList = new List<YardListInformation>();
            CommodityUnits = new List<CommodityUnitListInformation>();
        }

        /// <summary>
		/// List of adjustment types
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation>  AdjustmentReasons { get; set; }

        /// <summary>
		/// List of commodity types
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation>  CommodityTypes { get; set; }

        /// <summary>
        /// List of commodity units
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CommodityUnitListInformation> CommodityUnits { get; set; }

        /// <summary>
		/// List of GL account types
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> GlAccountTypes { get; set; }

        /// <summary>
		/// List of inventory report groups
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> InvenotryReportGroup { get; set; }

        /// <summary>
		/// List of pack types
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation>  PackTypes { get; set; }

        /// <summary>
        /// List of yards to be returned
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }
    }
}
