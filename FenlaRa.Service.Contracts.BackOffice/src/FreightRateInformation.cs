/*
 * Describes one freight rate: a carrier's rate and unit of measure for a commodity at a yard,
 * optionally tied to a contract head and a begin and end date, with sequence, status, a user id
 * and a last-modified time. A subclass adds a carrier number.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class FreightRateInformation
    {
        /// <summary>
        /// Unlike the other ids, Id gets a fresh Guid.NewGuid(), so every instance made in code
        /// already has a distinct key, and code loading an existing rate must overwrite it.
        /// CommodityYard starts as a new YardListInformation rather than null, while ContractHeadId
        /// and both dates start null.
        /// </summary>
        public FreightRateInformation()
        {
            Id = Guid.NewGuid();
            CommodityId = Guid.Empty;
            CommodityYard = new YardListInformation();
            ContractHeadId = null;
            CarrierId = Guid.Empty;
            CarrierName = string.Empty;
            Rate = 0;
            UnitOfMeasure=string.Empty;
            Sequence = 0;
            Status = 0;
            BeginDate = null;
            EndDate = null;
            UserId=Guid.Empty;
            LastModified=DateHelper.Now();
            Description = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContractHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CarrierId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Rate { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastModified { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public YardListInformation CommodityYard { get; set; }
    }

    public class FreightRateExpandedInformation : FreightRateInformation
    {
        /// <summary>
        /// Runs the base constructor's defaults first, then blanks CarrierNumber.
        /// </summary>
        public FreightRateExpandedInformation()
        {
            CarrierNumber=string.Empty;
        }
        /// <summary>
        /// Leaves IsRequired at its default of false, unlike the base members.
        /// </summary>
        [DataMember]
        public string CarrierNumber { get; set; }
    }    
}
