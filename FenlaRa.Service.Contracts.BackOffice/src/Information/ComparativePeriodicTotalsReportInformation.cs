/*
 * Carries one row of a comparative report between service and client: weight, amount and load
 * count for a left and a right date range, side by side, along with company, customer, commodity
 * and yard values and a Grouping string. The constructor fills every member with zero, an empty
 * string, Guid.Empty, false or DateHelper.Now(), so a row built in code carries no nulls. Every
 * member is marked IsRequired, so the serializer rejects a message that leaves any of them out.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// Prepare data transfer Comparative Periodic Totals Report Information from Service to Client
    /// </summary>
    [DataContract]
    public class ComparativePeriodicTotalsReportInformation
    {
        //Default Constructors
        public ComparativePeriodicTotalsReportInformation()
        {
            // Weights and amounts are decimal, so totals keep exact base-10 values on the wire.
            // These defaults apply only to rows created with new. The DataContractSerializer
            // builds deserialized instances without running this constructor, so a received row
            // holds exactly what the message carried.
            LeftColumnWeight = decimal.Zero;
            LeftColumnAmount = decimal.Zero;
            // Load counts are long, and 0L keeps the literal typed to match.
            LeftColumnLoads = 0L;
            RightColumnWeight = decimal.Zero;
            RightColumnAmount = decimal.Zero;
            RightColumnLoads = 0L;
            // Strings start empty rather than null, so a client can bind or concatenate them
            // without a null check.
            Company = string.Empty;
            // Each bound gets its own DateHelper.Now() call, so the four values may differ
            // slightly. A row built in code carries these placeholder bounds until the real ranges
            // are assigned.
            LeftColumnStartDate = DateHelper.Now();
            LeftColumnEndDate = DateHelper.Now();
            RightColumnStartDate = DateHelper.Now();
            RightColumnEndDate = DateHelper.Now();
            Grouping = string.Empty;
            // Guid members are value types and can't be null, so Guid.Empty is the placeholder for
            // an identifier not yet set.
            CustomerId = Guid.Empty;
            CustomerZip = string.Empty;
            CustomerCounty = string.Empty;
            CustomerCity = string.Empty;
            CustomerState = string.Empty;
            CustomerAccountType = string.Empty;
            CustomerAccountManager = string.Empty;
            CommodityPrintDescription = string.Empty;
            CommodityCode = string.Empty;
            CommodityId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            Consolodated = false;
            ParentId = Guid.Empty;
            MultiYard = false;
            DisplayUom = string.Empty;
            YardNames = string.Empty;
        }


        #region Data Members

        /// <summary>
        /// IsRequired makes deserialization throw a SerializationException when this element is
        /// absent, so service and client must keep the member list in step.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal LeftColumnWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LeftColumnAmount { get; set; }

        [DataMember(IsRequired = true)]
        public long LeftColumnLoads { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RightColumnWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RightColumnAmount { get; set; }

        [DataMember(IsRequired = true)]
        public long RightColumnLoads { get; set; }

        [DataMember(IsRequired = true)]
        public String Company { get; set; }

        /// <summary>
        /// The start and end of each range are independent values, and nothing here checks that the
        /// start comes before the end.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime LeftColumnStartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LeftColumnEndDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime RightColumnStartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime RightColumnEndDate { get; set; }

        [DataMember(IsRequired = true)]
        public string Grouping { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCounty { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAccountType { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAccountManager { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityPrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// The property name is also the serialized element name, so renaming Consolodated changes
        /// the contract unless a Name is given on the DataMember.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool Consolodated { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// MultiYard and YardNames are plain values set by whoever fills the row. Nothing here
        /// keeps them consistent with YardId or YardName.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool MultiYard { get; set; }

        [DataMember(IsRequired = true)]
        public string DisplayUom { get; set; }

        [DataMember(IsRequired = true)]
        public string YardNames { get; set; }


        #endregion
    }
}
