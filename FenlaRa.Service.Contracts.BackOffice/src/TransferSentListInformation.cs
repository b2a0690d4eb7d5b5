/*
 * Represents one outgoing transfer from one yard to another as a serializable list row. It carries
 * identity and numbering, origin and destination yards, scale weights and units, shipment and
 * status codes, dates, optional pack list and freight data, and the Items list of
 * TransferSentItemListInformation rows. The constructor gives each new transfer its own Guid and
 * fills the rest with empty, zero or null defaults. ShipmentType and TransferStatus are plain ints
 * whose meanings are not defined here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TransferSentListInformation
    {

        public TransferSentListInformation()
        {
            // set initial values here...
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            YardName = String.Empty;
            ToYardName = String.Empty;
            ToYardId = Guid.Empty;
            TransferNumber = 0;
            InternalTransferNumber = String.Empty;
            DateCreated = DateHelper.Now();
            // DateShipped starts null, whereas DateCreated and ExpectedDate are non-nullable and
            // get DateHelper.Now(). Code reading DateShipped has to handle the missing value.
            DateShipped = null;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = String.Empty;
            ScaleUnitOfMeasure = String.Empty;
            Description = String.Empty;
            ShipmentType = 0;
            TransferStatus = 0;
            // PackListHeadId, PackListNumber, FreightCharge, BillOfLadingNameUdlvId and
            // TransferPackListHeadId are all nullable and start null, so unset pack list, freight
            // and bill-of-lading data is null rather than 0 or Guid.Empty.
            PackListHeadId = null;
            PackListNumber = null;
            FreightCharge = null;
            BookingNumber = String.Empty;
            OrderNumber = String.Empty;
            // Items starts as an empty list, so item rows can be added without a null check.
            Items = new List<TransferSentItemListInformation>();
            IsFinished = false;
            ExpectedDate = DateHelper.Now();
            BillOfLadingNameUdlvId = null;
            TransferPackListHeadId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ToYardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public long TransferNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string ScaleUnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public int ShipmentType { get; set; }
        [DataMember(IsRequired = true)]
        public int TransferStatus { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? PackListHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public long? PackListNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? FreightCharge { get; set; }
        [DataMember(IsRequired = true)]
        public List<TransferSentItemListInformation> Items { get; set; }
        [DataMember(IsRequired = true)]
        public string ToYardName { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string InternalTransferNumber { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsFinished { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime ExpectedDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? BillOfLadingNameUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? TransferPackListHeadId { get; set; }



    }
}
