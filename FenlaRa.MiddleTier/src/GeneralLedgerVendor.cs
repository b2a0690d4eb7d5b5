/*
 * Holds a named general ledger vendor. The yard and currency ids are nullable, so a vendor need
 * not be tied to either.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GeneralLedgerVendor
    {
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> YardId { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        public string Name { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
