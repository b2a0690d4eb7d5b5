/*
 * Carries one line of a purchase adjustments report: the ticket, ticket item and item log ids,
 * sequence, dates and adjustment time, commodity and group, unit, weights before and after shrink,
 * price, extended and tax amounts, customer identity, yard, adjusting user and a freight flag.
 */
using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class PurchaseAdjustmentsReportInformation
    {
        public PurchaseAdjustmentsReportInformation()
        {
            // Strings start empty, amounts at decimal.Zero and ids at Guid.Empty, so each member
            // has a defined value before the caller fills it.
            TicketNumber = 0;
            TicketHeadId = Guid.Empty;
            TicketItemId = Guid.Empty;
            Sequence = 0;
            // The three dates start null rather than at a placeholder date, so a report consumer
            // must handle missing creation, close or action times.
            DateCreated = null;
            DateClosed = null;
            PrintDescription = string.Empty;
            ActionDateTime = null;
            CommodityCode = string.Empty;
            CommodityId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            ExtendedAmount = decimal.Zero;
            NetWeight = decimal.Zero;
            ShrunkNetWeight = decimal.Zero;
            Price = decimal.Zero;
            // CustomerNumber is a string here, so it is not directly comparable with the int
            // CustomerNumber of CustomerAddressNameListReportInformation.
            CustomerNumber = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Shrink = decimal.Zero;
            TaxAmount = decimal.Zero;
            GroupDescription = string.Empty;
            CommodityGroupId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            AdjustmentUser = string.Empty;
            IsFreight = false;
        }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// TicketItemLogId has no assignment in the constructor; as a Guid it starts as Guid.Empty,
        /// the same as the other ids.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketItemLogId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime? DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? ActionDateTime { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// NetWeight and ShrunkNetWeight are separate members next to Shrink. This type only stores
        /// them and does not derive one from the others.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShrunkNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
            
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Shrink { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TaxAmount { get; set; }
        
        [DataMember(IsRequired = true)]
        public string GroupDescription { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid CommodityGroupId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        
        [DataMember(IsRequired = true)]
        public string AdjustmentUser { get; set; }
        /// <summary>
        /// IsFreight starts false, so a new line counts as non-freight until set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsFreight { get; set; }
    }
}
