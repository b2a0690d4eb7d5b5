/*
 * Describes one row of a customer rewards report, putting customer-level figures such as award
 * balance and level beside the details of a single ticket line: ticket ids and number, closing
 * date, yard, operator, inventory item, two sets of weights, extended amount and the points
 * awarded. Every member is required on the wire. No member is calculated here; balances, points
 * and weights hold exactly what the code filling the row assigns.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CustomerRewardsReportInformation
    {
        /// <summary>
        /// Sets strings to empty, ids to Guid.Empty, numbers to zero and DateClosed to null; the
        /// serializer bypasses this constructor when reading a message.
        /// </summary>
        public CustomerRewardsReportInformation()
        {
            CustomerId = Guid.Empty;
            CustomerNumber = string.Empty;
            TicketHeadId = Guid.Empty;
            TicketItemId = Guid.Empty;
            CustomerName = string.Empty;
            AwardBalance = 0;
            AwardLevel = 0;
            TicketNumber=0;
            DateClosed = null;
            // Two weight sets sit side by side, the Default trio with DefaultUnitOfMeasure and the
            // Item trio with ItemUnitOfMeasure; each weight is stored as given and none is derived
            // from the others or converted between units.
            ItemGrossDefaultWeight = 0;
            ItemTareDefaultWeight = 0;
            ItemNetDefaultWeight = 0;
            DefaultUnitOfMeasure=string.Empty;
            TicketYard=string.Empty;
            Operator=string.Empty;
            InventoryCode =string.Empty;
            InventoryDescription =string.Empty;
            ExtendedAmount=0;
            // RewardAction and RewardPerUnit are ints while PointsAwarded and RunningBalance are
            // decimals, so points and the running balance can hold fractions but the per-unit rate
            // cannot.
            RewardAction = 0;
            RewardUnit = string.Empty;
            PointsAwarded = 0;
            RewardPerUnit=0;
            ItemGrossWeight=0;
            ItemTareWeight=0;
            ItemNetWeight=0;
            ItemUnitOfMeasure=string.Empty;
            RunningBalance=0;
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemGrossDefaultWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemTareDefaultWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemNetDefaultWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketYard { get; set; }

        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public int RewardAction { get; set; }

        /// <summary>
        /// The constructor does not assign this member, so a new instance holds DateTime.MinValue
        /// here until a caller sets it; being required, it must still be present in every incoming
        /// message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ActionDate { get; set; }
        
        [DataMember(IsRequired = true)]
        public string RewardUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PointsAwarded { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ItemNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }

        [DataMember(IsRequired = true)]
        public int RewardPerUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RunningBalance { get; set; }
    }
}
