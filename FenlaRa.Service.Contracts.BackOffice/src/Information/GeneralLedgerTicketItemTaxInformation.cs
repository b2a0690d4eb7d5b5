/*
 * Holds one tax line posted against a ticket item log entry for general-ledger use: the item it
 * belongs to, a tax code, an amount and the account it maps to. The constructor gives every member
 * an empty value except AccountUdlvId.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class GeneralLedgerTicketItemTaxInformation
    {
        public GeneralLedgerTicketItemTaxInformation()
        {
            Id = Guid.Empty;
            TicketItemLogId = Guid.Empty;
            TaxCode = string.Empty;
            TaxAmount = Decimal.Zero;
            AccountCode = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemLogId { get; set; }

        [DataMember(IsRequired = true)]
        public string TaxCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? AccountUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string AccountCode { get; set; }
    }
}
