/*
 * Summarizes one contract for a list view: number, description, bill-to and ship-to parties, unit
 * of measure, total ordered and shipped weight, status, shipment count and the materials on it.
 * Every member is required by the data contract. The constructor only sets starting values for
 * instances built in code, since the serializer does not call it when reading a message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContractListInformation
    {
        public ContractListInformation()
        {
            Id = Guid.Empty;
            ContractNumber = 0;
            ContractDescription = string.Empty;
            ShipToOrderNumber = string.Empty;
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            BillToCompany = string.Empty;
            ShipToCompany = string.Empty;
            ShipToCustomerNumber = string.Empty;
            UnitOfMeasure = string.Empty;
            TotalOrderWeight = decimal.Zero;
            TotalShipmentWeight = decimal.Zero;
            ContractStatus = 0;
            ShipmentsCount = 0;
            // Starts as an empty list so code that builds a row can enumerate Materials without a
            // null check.
            Materials = new List<string>();
            DateCreated = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// The totals are plain stored values. Nothing here sums them from the contract's lines or
        /// keeps them in step with ShipmentsCount.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalOrderWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalShipmentWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int ContractStatus { get; set; }

        [DataMember(IsRequired = true)]
        public int ShipmentsCount { get; set; }

        /// <summary>
        /// The property is declared only as IEnumerable, so code that needs to add a material
        /// cannot count on the value being a List and has to assign a new sequence instead of
        /// casting.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<string> Materials { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
