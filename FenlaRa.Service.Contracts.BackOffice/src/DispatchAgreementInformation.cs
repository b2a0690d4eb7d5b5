/*
 * Holds the full record of one dispatch agreement: the customer and optional address, commodity,
 * creator, originating yard, optional container type and count, date range, swap interval, fees
 * with their rental period, notes, priority, a disabled flag, the agreement number, the creation
 * date and an optional freight rate link.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchAgreementInformation
    {
        /// <summary>
        /// Only Id is set here. The other Guids, dates and decimals keep their type defaults, and
        /// the strings stay null in instances built in code.
        /// </summary>
        public DispatchAgreementInformation()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid OriginatingYardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContainerTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public int ContainerCount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public int ExpectedDaysBetweenSwaps { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RentalFee { get; set; }

        /// <summary>
        /// RentalPeriodType and PriorityType are enums here, while the list contract carries
        /// priority as a plain int, so a value copied between the two needs a cast.
        /// </summary>
        [DataMember(IsRequired = true)]
        public RentalPeriodType RentalPeriodType { get; set; }

        [DataMember(IsRequired = true)]
        public decimal HaulingFee { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public string WorkOrderNotes { get; set; }

        [DataMember(IsRequired = true)]
        public PriorityType PriorityType { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public long DispatchAgreementNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? HaulingFreightRateId { get; set; }
    }
}
