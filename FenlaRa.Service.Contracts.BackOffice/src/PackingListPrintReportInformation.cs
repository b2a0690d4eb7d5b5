/*
 * Carries one flat row of data for printing a packing list. It holds the yard's name, address and
 * phone, the sell-to and ship-to parties, the list and shipment numbers and dates, and the carrier
 * and vehicle. It also holds the item's inventory and weights with default counterparts, pricing
 * amounts, pack and tag details, and transfer data. PackListId and PackListItemId tie the row to
 * its packing list and list item. The constructor fills most members with an empty string, zero or
 * the value of DateHelper.Now(), so those fields start non-null on an instance built in code.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PackingListPrintReportInformation
    {
        /// <summary>
        /// UnitOfMeasure, Price, ExtendedAmount, AmountDue, InventoryTagPrintOption and
        /// ItemDescription are not set in this constructor. The decimals and the int therefore
        /// start at zero, and the two strings at null.
        /// </summary>
        public PackingListPrintReportInformation()
            : base()
        {
            // IsTransfer starts false and TransferNumber at 0. The class does not link the flag to
            // the number, so whatever fills the row sets each one separately.
            IsTransfer = false;
            PackListId = Guid.Empty;
            PackListItemId = Guid.Empty;
            YardName = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            City = string.Empty;
            YardState = string.Empty;
            YardCountry = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            PackListNumber = 0;
            // PackListDate and DateShipped both take DateHelper.Now() at construction, so
            // DateShipped is not null on a new instance even though its type allows null. Likewise
            // ShipmentNumber starts at 0 rather than null.
            PackListDate = DateHelper.Now();
            SellToName = string.Empty;
            SellToAddress1 = string.Empty;
            SellToAddress2 = string.Empty;
            SellToCity = string.Empty;
            SellToState = string.Empty;
            SellToCountry = string.Empty;
            SellToZip = string.Empty;
            ShipToName = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipToZip = string.Empty;
            Description = string.Empty;
            FreightOnBoardType = string.Empty;
            MillOrderNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            DateShipped = DateHelper.Now();
            ShipmentNumber = 0;
            TransferNumber = 0;
            MillTicket = string.Empty;
            Carrier = string.Empty;
            VehicleIdNumber = string.Empty;
            InventoryName = string.Empty;
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            NetWeight = decimal.Zero;
            // The default weights and DefaultUnitOfMeasure start at zero and empty, next to the
            // ordinary GrossWeight, TareWeight and NetWeight. The class keeps both sets separately
            // and computes neither from the other.
            DefaultGrossWeight = decimal.Zero;
            DefaultTareWeight = decimal.Zero;
            DefaultNetWeight = decimal.Zero;
            DefaultUnitOfMeasure = string.Empty;
            PackUnitOfMeasure = string.Empty;
            SealNumber = string.Empty;
            PacksCount = 0;
            TagNumber = 0;
            PackType = string.Empty;
            ContractNumber = 0;
            // CompanyLogo is the one member this constructor sets to null; it is a byte array with
            // no DataMember attribute.
            CompanyLogo = null;
            GroupName = string.Empty;
            InternalPackNumber = string.Empty;
            Quantity = decimal.Zero;
        }

        /// <summary>
        /// As in the other contracts, IsRequired on each DataMember makes deserialization throw
        /// when the incoming data lacks that member. DataContractSerializer does not run the
        /// constructor, so the constructor's defaults apply only to instances built in code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PackListItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        [DataMember(IsRequired = true)]
        public string YardCountry { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(IsRequired = true)]
        public long PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime PackListDate { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToName { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToCity { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToState { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToCountry { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToZip { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToName { get; set; }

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
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string FreightOnBoardType { get; set; }

        [DataMember(IsRequired = true)]
        public string MillOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// DateShipped and ShipmentNumber are nullable here, whereas the listing contracts use a
        /// non-nullable long for ShipmentNumber. Report code can therefore receive null for both
        /// when the row comes from a message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public long? ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string MillTicket { get; set; }

        [DataMember(IsRequired = true)]
        public string Carrier { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Price, ExtendedAmount and AmountDue are stored as given. Nothing here multiplies Price
        /// by a weight or quantity, so any relation among them comes from the code that fills the
        /// row.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        /// <summary>
        /// Without [DataMember], DataContractSerializer leaves CompanyLogo out of the contract. The
        /// logo bytes are not written to a message, and an instance rebuilt from one has null here.
        /// </summary>
        public byte[] CompanyLogo { get; set; }

        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal DefaultGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DefaultTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DefaultNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string PackUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int PacksCount { get; set; }

        [DataMember(IsRequired = true)]
        public long TagNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PackType { get; set; }

        [DataMember(IsRequired = true)]
        public string GroupName { get; set; }

        /// <summary>
        /// InventoryTagPrintOption is an int with no value set in the constructor, so it starts at
        /// 0; the meaning of each value is not defined in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int InventoryTagPrintOption { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemDescription { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsTransfer { get; set; }

        [DataMember(IsRequired = true)]
        public long TransferNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalPackNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
