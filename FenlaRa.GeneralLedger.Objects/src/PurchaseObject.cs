using System;
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;

namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// A purchased item summed over the ticket lines of one grouping, with the taxes on it.
    /// </summary>
    public class PurchaseObject : GeneralLedgerObjectBase
    {
        public PurchaseObject()
        {
            TaxCollection = new List<Tax>();
        }

        public string Item { get; set; }

        public string Description { get; set; }

        public string ClassCodeId { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal Cost { get; set; }

        public decimal Weight { get; set; }

        public decimal Quantity { get; set; }

        public string TaxCode { get; set; }

        public bool IsValidGlId { get; set; }

        public long SettlementNumber { get; set; }

        public List<Tax> TaxCollection { get; set; }
    }

    /// <summary>
    /// Tax posted for a purchase; ItemId is the Id of the purchase it belongs to.
    /// </summary>
    public class Tax : GeneralLedgerObjectBase
    {
        public Guid ItemId { get; set; }

        public string Code { get; set; }

        public string Account { get; set; }
    }
}
