/*
 * Flattens one row of a contract-position report by material. Each instance joins a material type
 * and inventory item with a contract line and its contract, the ship-to and bill-to parties, one
 * shipment line and its yard. It also carries unit-of-measure codes from the shipment, the
 * contract and a default. Nothing is computed here: the producer fills every member, and all
 * members are required by the data contract, so a message missing any of them fails to
 * deserialize. The constructor defaults only matter for instances created in code, because the
 * serializer does not run the constructor.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContractPositionByMaterialReportInformation
    {
        public ContractPositionByMaterialReportInformation()
        {
            MaterialTypeId = Guid.Empty;
            MaterialType = string.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            PrintDescription = string.Empty;
            ContractItemId = Guid.Empty;
            ContractDate = DateHelper.Now();
            // EndDate is nullable yet starts at DateHelper.Now() rather than null. A code-built
            // row therefore reads as ending at construction time until it is set, and only an
            // explicit null or a deserialized nil leaves it with no end date.
            EndDate = DateHelper.Now();
            ShipToId = Guid.Empty;
            ShipToCompany = string.Empty;
            MillTicket = string.Empty;
            BillToId = Guid.Empty;
            BillToCompany = string.Empty;
            OrderNumber = string.Empty;
            ContractId = Guid.Empty;
            ContractNumber = 0;
            ContractDescription = string.Empty;
            Price = decimal.Zero;
            // Three sets of unit codes travel side by side, from the shipment, the contract and a
            // default. The class does not convert OrderWeight, NetShipped or NetLoaded between
            // them, so comparing those figures only makes sense once the consumer knows which unit
            // each was recorded in.
            ShipmentUMCode = string.Empty;
            ContractUMCode = string.Empty;
            DefUMCode = string.Empty;
            DefUM = string.Empty;
            DefUMCode = string.Empty;
            DefUM = string.Empty;
            OrderWeight = decimal.Zero;
            ContractUnitOfMeasure = string.Empty;
            ShipmentItemId = Guid.Empty;
            // Like EndDate, DateShipped is nullable but defaults to the current time. A row
            // therefore shows no shipment date only when a null is assigned or arrives in the
            // message.
            DateShipped = DateHelper.Now();
            NetShipped = decimal.Zero;
            NetLoaded = decimal.Zero;
            ShipmentItemStatus = 0;
            YardId = Guid.Empty;
            YardName = string.Empty;
            CommodityTypeUdlvId = Guid.Empty;
            // ContractBalance is stored as given. This class does not derive it from OrderWeight
            // and NetShipped.
            ContractBalance = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid MaterialTypeId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string MaterialType
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string InventoryCode
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string PrintDescription
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractItemId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public DateTime ContractDate
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipToId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string ShipToCompany
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string MillTicket
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Guid BillToId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string BillToCompany
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string OrderNumber
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public long ContractNumber
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string ContractDescription
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public decimal Price
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string ShipmentUMCode
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string ContractUMCode
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string DefUMCode
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string DefUM
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public decimal OrderWeight
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string ContractUnitOfMeasure
        {
            get;
            set;
        }

        /// <summary>
        /// ShipmentItemId, DateShipped, NetShipped, NetLoaded and ShipmentItemStatus describe a
        /// single shipment line. A code-built row without a shipment line carries their defaults:
        /// Guid.Empty, the current time, zero and zero status.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ShipmentItemId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public DateTime? DateShipped
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public decimal NetShipped
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public decimal NetLoaded
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public int ShipmentItemStatus
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public string YardName
        {
            get;
            set;
        }

        [DataMember(IsRequired=true)]
        public Guid CommodityTypeUdlvId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public decimal ContractBalance
        {
            get;
            set;
        }
    }
}
