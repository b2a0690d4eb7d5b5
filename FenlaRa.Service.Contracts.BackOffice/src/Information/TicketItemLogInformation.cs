/*
 * Holds one ticket item log entry as a data contract: user, ticket and commodity Ids, action and
 * time, sequence, price, weights, quantity, amounts and transfer details. Every member must be
 * present when deserialized. The constructor sets Ids to Guid.Empty, strings to empty, numbers to
 * zero, the transfer fields to null and ActionDateTime to the construction time.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class TicketItemLogInformation
    {
        public TicketItemLogInformation()
        {
            Id = Guid.Empty;
            UserId = Guid.Empty;
            TicketItemId = Guid.Empty;
            TicketHeadId = Guid.Empty;
            CommodityId = Guid.Empty;
            // ActionDateTime comes from DateHelper.Now() at construction. Deserialized instances
            // skip the constructor and take the value from the message instead.
            ActionDateTime = DateHelper.Now();
            Action = string.Empty;
            Sequence = 0;
            PrintDescription = string.Empty;
            Price = 0;
            UnitOfMeasure = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            Quantity = 0;
            ExtendedAmount = 0;
            // TransferDate and GeneralLedgerTransferLogId stay null until set, which keeps an
            // unset transfer distinct from any real date or Id.
            TransferDate = null;
            GeneralLedgerTransferLogId = null;
            User = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime ActionDateTime { get; set; }
        [DataMember(IsRequired = true)]
        public string Action { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        /// <summary>
        /// PriceInAssignedCurrency, ExtendedAmountInAssignedCurrency and PointsAwarded are not set
        /// by the constructor and start at 0m, matching the explicit zeros.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PriceInAssignedCurrency { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmountInAssignedCurrency { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TransferDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? GeneralLedgerTransferLogId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PointsAwarded { get; set; }
        [DataMember(IsRequired = true)]
        public string User { get; set; }
    }
}
