/*
 * Holds the values needed to print a bill of lading in one data-contract object: the ship-to,
 * ship-from, carrier and bill-to address blocks and phones, reference numbers, weights, pricing
 * and freight terms. The constructor gives almost every member a non-null default, so callers only
 * overwrite the fields they know. DataContractSerializer does not run constructors when it
 * deserializes, so these defaults apply only to instances built in code. A received instance holds
 * whatever the sender wrote for each required member.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// No member sets Order, so DataContractSerializer writes members in alphabetical order; moving
    /// declarations around here does not change the wire format.
    /// </summary>
    [DataContract]
    public class BillOfLadingPrintInformation
    {
        public BillOfLadingPrintInformation()
        {
            // DateShipped takes DateHelper.Now() when the object is built. An instance built well
            // before printing keeps its construction time unless a caller reassigns it.
            DateShipped = DateHelper.Now();

            // Strings start as string.Empty rather than null, so a new instance has no null
            // strings except Material, which this constructor never assigns.
            ShipToCompany = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipToZip = string.Empty;
            ShipFromCompany = string.Empty;
            ShipFromAddress1 = string.Empty;
            ShipFromAddress2 = string.Empty;
            ShipFromCity = string.Empty;
            ShipFromState = string.Empty;
            ShipFromCountry = string.Empty;
            ShipFromZip = string.Empty;
            CarrierCompany = string.Empty;
            CarrierAddress1 = string.Empty;
            CarrierAddress2 = string.Empty;
            CarrierCity = string.Empty;
            CarrierState = string.Empty;
            CarrierCountry = string.Empty;
            CarrierZip = string.Empty;
            BillToCompany = string.Empty;
            BillToAddress1 = string.Empty;
            BillToAddress2 = string.Empty;
            BillToCity = string.Empty;
            BillToState = string.Empty;
            BillToCountry = string.Empty;
            BillToZip = string.Empty;
            ShipToPhone = string.Empty;
            ShipFromPhone = string.Empty;
            CarrierPhone = string.Empty;
            BillToPhone = string.Empty;
            ShipToOrderNumber = string.Empty;
            ShipFromOrderNumber = string.Empty;
            OrderNumber = string.Empty;
            CarrierOrderNumber = string.Empty;
            VehicleIdNumber = string.Empty;
            SealNumber = string.Empty;
            BookingNumber = string.Empty;
            BillOfLadingNumber = string.Empty;
            // PackListOn and IsPrepaid are plain bools that default to false, so "not set" and
            // "false" look the same.
            PackListOn = false;
            // The three weights start at 0. Nothing here derives NetWeight from GrossWeight and
            // TareWeight, so a caller that changes one must set the others itself.
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            IsPrepaid = false;
            PackCount = 0;
            // YardId starts as Guid.Empty; unlike BookingInformation, no new Guid is generated
            // here, so a caller must copy in the real yard id.
            YardId = Guid.Empty;
            // ShipmentNetWeight is a separate member from NetWeight and both start at 0; this
            // class does not relate the two.
            ShipmentNetWeight = 0;
            // ExtendedAmount is not computed from Rate or any weight in this class. It stays 0
            // until assigned, so a caller changing Rate has to update it as well.
            Rate = 0;
            ExtendedAmount = 0;
            ContainerNumber = string.Empty;
            // WeightTicketNumber is the only number that defaults to null. This lets "no weight
            // ticket" differ from a ticket numbered 0.
            WeightTicketNumber = null;
            EmergencyPhone = string.Empty;
            // PackListNumber is a non-nullable long, so its default of 0 cannot be told apart from
            // a real number 0.
            PackListNumber = 0;
            FreightOnBoard = string.Empty;
            FreightTerms = string.Empty;
        }


        /// <summary>
        /// IsRequired = true makes DataContractSerializer throw a SerializationException when this
        /// element is missing on deserialization. Every member of this class carries the same rule,
        /// so a sender must write all of them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToCity { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToState { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToZip { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromCity { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromState { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromZip { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierCity { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierState { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierZip { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToCity { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToState { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToCountry { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToZip { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string OrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
        /// <summary>
        /// DateShipped is non-nullable, so there is no empty value; it always holds some date, at
        /// least the construction-time default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateShipped { get; set; }
        [DataMember(IsRequired = true)]
        public string BillOfLadingNumber { get; set; }
        [DataMember(IsRequired = true)]
        public bool PackListOn { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsPrepaid { get; set; }
        [DataMember(IsRequired = true)]
        public int PackCount { get; set; }
        /// <summary>
        /// Material is the only string property the constructor leaves unset, so it is null on a
        /// new instance. It is still required on the wire, where it is written as nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Material { get; set; }
        [DataMember(IsRequired = true)]
        public long PackListNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToPhone { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipFromPhone { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierPhone { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToPhone { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Rate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
        /// <summary>
        /// IsRequired on a nullable type means the element must be present but may carry a nil
        /// value, which is how a null ticket number travels.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? WeightTicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string EmergencyPhone { get; set; }
        [DataMember(IsRequired = true)]
        public string FreightOnBoard { get; set; }
        [DataMember(IsRequired = true)]
        public string FreightTerms { get; set; }
    }
}
