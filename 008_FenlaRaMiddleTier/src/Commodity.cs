namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Commodity
    {
        public Commodity()
        {
            this.CertificateTypeCommodityXLinks = new HashSet<CertificateTypeCommodityXLink>();
            this.CommodityImages = new HashSet<CommodityImage>();
            this.CommodityPriceLogs = new HashSet<CommodityPriceLog>();
            this.CommodityPricings = new HashSet<CommodityPricing>();
            this.CommodityRewards = new HashSet<CommodityReward>();
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchContainers = new HashSet<DispatchContainer>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
            this.FreightRates = new HashSet<FreightRate>();
            this.InventoryCommodityXLinks = new HashSet<InventoryCommodityXLink>();
            this.MenuButtons = new HashSet<MenuButton>();
            this.MultiYardParentItemXLinks = new HashSet<MultiYardParentItemXLink>();
            this.PriceListValues = new HashSet<PriceListValue>();
            this.PurchaseOrderItems = new HashSet<PurchaseOrderItem>();
            this.QuoteCommodityXLinks = new HashSet<QuoteCommodityXLink>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
            this.TicketItems = new HashSet<TicketItem>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid ParentId { get; set; }
        public string Code { get; set; }
        public string PrintDescription { get; set; }
        public string MenuText { get; set; }
        public System.Guid CommodityTypeUdlvId { get; set; }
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
        public virtual ICollection<CommodityImage> CommodityImages { get; set; }
        public virtual ICollection<CommodityPriceLog> CommodityPriceLogs { get; set; }
        public virtual ICollection<CommodityPricing> CommodityPricings { get; set; }
        public virtual ICollection<CommodityReward> CommodityRewards { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual ICollection<DispatchContainer> DispatchContainers { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
        public virtual ICollection<FreightRate> FreightRates { get; set; }
        public virtual ICollection<InventoryCommodityXLink> InventoryCommodityXLinks { get; set; }
        public virtual ICollection<MenuButton> MenuButtons { get; set; }
        public virtual ICollection<MultiYardParentItemXLink> MultiYardParentItemXLinks { get; set; }
        public virtual ICollection<PriceListValue> PriceListValues { get; set; }
        public virtual ICollection<PurchaseOrderItem> PurchaseOrderItems { get; set; }
        public virtual ICollection<QuoteCommodityXLink> QuoteCommodityXLinks { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
        public virtual ICollection<TicketItem> TicketItems { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue3 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue4 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue5 { get; set; }
    }
}
