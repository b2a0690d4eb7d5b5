/*
 * Entity for one commodity at a yard. It holds the code and display texts, classifying list
 * values, units of measure, pricing limits, tax and government reporting flags, screen colours and
 * text size, and work-in-progress cost. The constructor fills the four collection navigations with
 * empty HashSets, so rows can be added without a null check. The single references are virtual
 * navigations.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Commodity
    {
        public Commodity()
        {
            // Starting the sets empty lets a new commodity take related rows at once. Assigning
            // through a setter replaces the set.
            this.CertificateTypeCommodityXLinks = new HashSet<CertificateTypeCommodityXLink>();
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchContainers = new HashSet<DispatchContainer>();
            this.FreightRates = new HashSet<FreightRate>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// ParentId cannot be null, unlike the optional list and unit keys below, so every row
        /// carries a Guid here.
        /// </summary>
        public System.Guid ParentId { get; set; }
        public string Code { get; set; }
        public string PrintDescription { get; set; }
        public string MenuText { get; set; }
        public System.Guid CommodityTypeUdlvId { get; set; }
        /// <summary>
        /// The Nullable keys are optional. A null means no value of that list or unit is chosen.
        /// </summary>
        public Nullable<System.Guid> SmallestPurchaseQuantityUdlvId { get; set; }
        public Nullable<System.Guid> CommodityGroupUdlvId { get; set; }
        public Nullable<System.Guid> ConditionalFormPrintUdlvId { get; set; }
        public Nullable<System.Guid> GovMetalUdlvId { get; set; }
        public Nullable<System.Guid> GovMetalFormUdlvId { get; set; }
        public Nullable<System.Guid> ScaleUomId { get; set; }
        public Nullable<System.Guid> MaxPriceUomId { get; set; }
        public Nullable<System.Guid> WIPUomId { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsReward { get; set; }
        public System.DateTime LastModifiedDate { get; set; }
        public bool Taxable { get; set; }
        public bool IsGovExempt { get; set; }
        public string GovDescription { get; set; }
        public int GovValue { get; set; }
        public decimal Shrink { get; set; }
        public decimal StandardWeight { get; set; }
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        public int TextSize { get; set; }
        public decimal ScalePrice { get; set; }
        public decimal MaxPrice { get; set; }
        public int DefaultPayment { get; set; }
        public bool NeedsVehicleIdentificationNumber { get; set; }
        public bool IsParentItem { get; set; }
        public bool IsFreight { get; set; }
        public decimal DefaultItemValue { get; set; }
        public bool IsAutoAdd { get; set; }
        public bool RequireVerifyImage { get; set; }
        public bool IsAdvance { get; set; }
        public decimal WIPCost { get; set; }
    
        public virtual ICollection<CertificateTypeCommodityXLink> CertificateTypeCommodityXLinks { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual ICollection<DispatchContainer> DispatchContainers { get; set; }
        public virtual ICollection<FreightRate> FreightRates { get; set; }
        /// <summary>
        /// Several Guid keys above refer to units of measure or list values, yet only one
        /// navigation of each kind is declared, so the other keys are read as raw Guids.
        /// </summary>
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
