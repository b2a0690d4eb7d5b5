/*
 * Joins one SettlementHead to one AccountPayableLineItem, so a settlement gathers several payable
 * lines through its link collection.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class SettlementHeadAccountPayableLineItemXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid SettlementHeadId { get; set; }
        public System.Guid AccountPayableLineItemId { get; set; }
    
        public virtual AccountPayableLineItem AccountPayableLineItem { get; set; }
        public virtual SettlementHead SettlementHead { get; set; }
    }
}
