/*
 * Carries one row of the inventory status report across a service boundary as a data contract. The
 * row holds yard, pack, customer, tag, date and weight values for one pack in an inventory group.
 * The class holds data only and computes nothing. The constructor sets every string to empty,
 * every non-nullable id to Guid.Empty and every number to zero, so a row built in code never
 * starts with null text. DataContractSerializer does not run that constructor when reading, so a
 * deserialized row holds only the values that were sent.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InventoryStatusReportInformation
    {
        /// <summary>
        /// CustomerId, DateClosed, ExitDate and PackListDate start as null rather than a
        /// placeholder value. DateCreated instead takes DateHelper.Now() at construction, so it
        /// always has a value.
        /// </summary>
        public InventoryStatusReportInformation()
        {
            InventoryId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            PackId = Guid.Empty;
            GroupId = Guid.Empty;
            InventoryGroup = string.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;
            Customer = string.Empty;
            CustomerId = null;
            PackList = string.Empty;
            TransferNumber = string.Empty;
            TagNumber = string.Empty;
            PackStatus = string.Empty;
            DateCreated = DateHelper.Now();
            DateClosed = null;
            ExitDate = null;
            PackType = string.Empty;
            GrossWeight = 0M;
            TareWeight = 0M;
            NetWeight = 0M;
            Quantity = 0M;
            UnitOfMeasure = string.Empty;
            PackDescription = string.Empty;
            PackListDate = null;
        }
        /// <summary>
        /// Every member but BaseTagNumber carries IsRequired, so DataContractSerializer throws when
        /// reading a message that lacks any of them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGroup { get; set; }
        /// <summary>
        /// CustomerId is nullable and starts as null, while InventoryId, YardId, PackId and GroupId
        /// start as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }
        [DataMember(IsRequired = true)]
        public string PackList { get; set; }
        [DataMember(IsRequired = true)]
        public string TransferNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string PackStatus { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? ExitDate { get; set; }
        [DataMember(IsRequired = true)]
        public string PackType { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GroupId { get; set; }
        /// <summary>
        /// The constructor does not assign this, so it starts as false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool GroupedByInventoryGroup { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
        [DataMember(IsRequired = true)]
        public string PackDescription { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? PackListDate { get; set; }

        /// <summary>
        /// This is the only member without IsRequired, so a message may omit it. When it is
        /// omitted, the property keeps the default 0 of long.
        /// </summary>
        [DataMember]
        public long BaseTagNumber { get; set; }
    }
}
