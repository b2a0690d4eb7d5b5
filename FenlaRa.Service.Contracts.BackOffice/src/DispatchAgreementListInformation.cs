/*
 * Flattens a dispatch agreement into one list row. Each referenced id (customer address, customer,
 * commodity, container type) is paired with its display text and sits beside the dates, counts,
 * priority, notes and status.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchAgreementListInformation
    {
        /// <summary>
        /// CustomerAddressId is a non-nullable Guid here, though the full agreement record makes it
        /// nullable, so an agreement with no address can only appear as Guid.Empty. The constructor
        /// sets that value and an empty address text.
        /// </summary>
        public DispatchAgreementListInformation()
        {
            Id = Guid.Empty;
            CustomerAddressId = Guid.Empty;
            CustomerAddress = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string Customer { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public int ExpectedDaysBetweenSwaps { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContainerTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }

        [DataMember(IsRequired = true)]
        public int ContainerCount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Priority is an int here rather than the PriorityType enum used by the full agreement
        /// record.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PriorityType { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public long DispatchAgreementNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string WorkOrderNotes { get; set; }

        [DataMember(IsRequired = true)]
        public Guid OriginatingYardId { get; set; }
    }
}
