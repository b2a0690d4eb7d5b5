using System;

namespace FenlaRa.MiddleTier
{
    /// <summary>
    /// Holds one ticket's computed payment split between immediate and delayed cash and check,
    /// including the amounts paid by mail.
    /// </summary>
    public class RuleResultByTicket
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public decimal ImmediateCash { get; set; }
        public decimal DelayedCash { get; set; }
        public decimal ImmediateCheck { get; set; }
        public decimal DelayedCheck { get; set; }
        public decimal ImmediateCheckByMail { get; set; }
        public decimal ImmediateCashByMail { get; set; }
        public decimal ImmediateTotalByMail { get; set; }
        public decimal DelayedCashByMail { get; set; }
        /// <summary>
        /// Each paid date may be null, and a null date is kept separate from the amounts above.
        /// </summary>
        public Nullable<System.DateTime> DateCashPaid { get; set; }
        public Nullable<System.DateTime> DateCheckPaid { get; set; }
    
        public virtual TicketHead TicketHead { get; set; }
    }
}
