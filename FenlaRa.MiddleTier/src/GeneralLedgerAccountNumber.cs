/*
 * Associates a yard, an integer account type and an optional currency with a general ledger
 * account id, and carries references to the currency, user-defined list value and yard.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GeneralLedgerAccountNumber
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public int AccountType { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        public System.Guid GlAccountUdlvId { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
