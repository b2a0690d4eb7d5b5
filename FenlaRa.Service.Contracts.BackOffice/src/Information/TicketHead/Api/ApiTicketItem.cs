/*
 * Flat ticket line item plus three related shapes: the deductions and taxes attached to an item,
 * and a bare tax definition. An item points to its ticket through TicketHeadId, and each deduction
 * and tax points back to its item through TicketItemId. These ids are plain Guids set by whoever
 * builds the objects; nothing fills them in from the containing collection.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api
{
    public class ApiTicketItem
    {
        public ApiTicketItem()
        {
            // Id starts as Guid.Empty, so a new item has no identity until one is assigned.
            Id = Guid.Empty;
            TicketHeadId = Guid.Empty;
            CommodityId = Guid.Empty;
            PrintDescription = string.Empty;
            Price = 0;
            UnitOfMeasure = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            // NetWeight is a stored value, not computed from GrossWeight and TareWeight, so
            // setting one leaves the others unchanged.
            NetWeight = 0;
            Quantity = 0;
            ScaleUnitOfMeasure = string.Empty;
            // ExtendedAmount and its assigned-currency twin are likewise stored values that the
            // class never recalculates.
            ExtendedAmount =0;
            ExtendedAmountInAssignedCurrency = 0;

            Status = 0;
            DateCreated = DateHelper.Now();
            SerialNumber = string.Empty;
            Notes = string.Empty;

            // Both collections start as empty lists, so an item with no taxes or deductions has
            // empty collections rather than null.
            TaxCollection = new List<ApiTicketItemTax>();
            DeductionCollection = new List<ApiTicketItemDeduction>();
        }

        public Guid Id { get; set; }
        public Guid TicketHeadId { get; set; }
        public Guid CommodityId { get; set; }
        /// <summary>
        /// Sequence, PriceInAssignedCurrency and CurrencyId are left out of the constructor and
        /// start at 0, 0 and Guid.Empty.
        /// </summary>
        public int Sequence { get; set; }
        public string PrintDescription { get; set; }
        public decimal Price { get; set; }
        public decimal PriceInAssignedCurrency { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public decimal Quantity { get; set; }
        public string ScaleUnitOfMeasure { get; set; }
        public decimal ExtendedAmount { get; set; }
        public decimal ExtendedAmountInAssignedCurrency { get; set; }
        public int Status { get; set; }
        public DateTime DateCreated { get; set; }
        public string SerialNumber { get; set; }
        public string Notes { get; set; }
        public Guid CurrencyId { get; set; }
        public ICollection<ApiTicketItemTax> TaxCollection { get; set; }
        public ICollection<ApiTicketItemDeduction> DeductionCollection { get; set; }
    }

    public class ApiTicketItemDeduction
    {
        public ApiTicketItemDeduction()
        {
            Id = Guid.Empty;
            TicketItemId = Guid.Empty;
            DeductWeight = 0;
            DeductWeightDescription = string.Empty;
            DeductDollarAmount = 0;
            DeductDollarAmountDescription = string.Empty;
            DeductDollarAmountInAssignedCurrency = 0;
            Status = 0;
            Type = 0;
            PercentageAmount = 0;
            CurrencyId = Guid.Empty;
        }
        public Guid Id { get; set; }
        public Guid TicketItemId { get; set; }
        public decimal DeductWeight { get; set; }
        public string DeductWeightDescription { get; set; }
        public decimal DeductDollarAmount { get; set; }
        public decimal DeductDollarAmountInAssignedCurrency { get; set; }
        public string DeductDollarAmountDescription { get; set; }
        public int Status { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// PercentageAmount is an int, so it cannot hold a fractional percentage.
        /// </summary>
        public int PercentageAmount { get; set; }
        public Guid CurrencyId { get; set; }

    }

    /// <summary>
    /// With no constructor, a new tax has null TaxName and TaxCode, zero amounts and Guid.Empty
    /// ids.
    /// </summary>
    public class ApiTicketItemTax
    {
         public Guid Id { get; set; }
        public Guid TicketItemId { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxAmountInAssignedCurrency { get; set; }
        public Guid CurrencyId { get; set; }
        public DateTime DateApplied { get; set; }
        public Guid SalesTaxId { get; set; }
        public string TaxName { get; set; }
        public decimal TaxPercent { get; set; }

        public string TaxCode { get; set; }
        public bool CustomerRateOverride { get; set; }
    }

    /// <summary>
    /// Holds only the four descriptive tax fields that ApiTicketItemTax also carries, with no link
    /// to an item.
    /// </summary>
    public class ApiTax
    {
        public Guid Id { get; set; }
        public string TaxName { get; set; }
        public decimal TaxPercent { get; set; }
        public string TaxCode { get; set; }
    }
}
