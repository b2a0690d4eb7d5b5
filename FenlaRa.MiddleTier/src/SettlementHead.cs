/*
 * Header of one settlement for a customer, holding its number, status code, creation and transfer
 * dates, the creating user and, when voided, the void date and user; account-payable line items
 * attach through the link collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class SettlementHead
    {
        public SettlementHead()
        {
            this.SettlementHeadAccountPayableLineItemXLinks = new HashSet<SettlementHeadAccountPayableLineItemXLink>();
        }

        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public string SettlementNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        /// <summary>
        /// VoidDate and VoidedByUserId are nullable while the creation fields are not, and each
        /// void field can be set on its own.
        /// </summary>
        public Nullable<System.DateTime> VoidDate { get; set; }
        public int SettlementStatus { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public System.DateTime TransferDate { get; set; }
    
        public virtual Customer Customer { get; set; }
        /// <summary>
        /// User and User1 both point at User; the class does not tie either one to CreatedByUserId
        /// or VoidedByUserId.
        /// </summary>
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual ICollection<SettlementHeadAccountPayableLineItemXLink> SettlementHeadAccountPayableLineItemXLinks { get; set; }
    }
}
