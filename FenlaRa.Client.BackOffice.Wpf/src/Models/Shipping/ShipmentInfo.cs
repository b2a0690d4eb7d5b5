/*
 * Carries a shipment's identifiers, bill-to customer, extended amounts, weights, freight rates,
 * type and status as a data contract. The constructor gives defaults to instances built in code.
 * DataContractSerializer does not run constructors when deserializing, so deserialized instances
 * get only the values that were sent.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;


#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    [DataContract]
    public class ShipmentInfo
    {
        /// <summary>
        /// Defaults to a closed Shipment with zero amounts and weights and no rates, with
        /// PackListHeadId left null.
        /// </summary>
        public ShipmentInfo()
        {
            ShipmentId = Guid.Empty;
            // Nullable head ids start as Guid.Empty rather than null, so "no contract" or "no
            // invoice" can arrive as either value.
            ContractHeadId = Guid.Empty;
            InvoiceHeadId = Guid.Empty;
            ShipmentNumber = 0;
            BillToCustomerId = Guid.Empty;
            ShipWeightExtendedAmount = 0;
            MillWeightExtendedAmount = 0;
            InvoiceOnMillOn = false;
            ShipmentType = ContractShipmentType.Shipment;
            // Rates stays null until assigned, so callers must check it before iterating.
            Rates = null;
            ShipmentGrossWeight = 0;
            ShipmentTareWeight = 0;
            ShipmentStatus = ShipmentStatus.Closed;
        }
        #region Properties

        #region ShipmentId
        
        [DataMember]
        public Guid ShipmentId { get; set; }

        #endregion

        #region ContractHeadId
        
        [DataMember]
        public Guid? ContractHeadId { get; set; }

        #endregion

        #region Invoice Head Number
        
        [DataMember]
        public Guid? InvoiceHeadId { get; set; }
        
        #endregion
        
        #region ShipmentNumber
        
        [DataMember]
        public long ShipmentNumber { get; set; }
        
        #endregion

        #region BillToCustomerId
        
        [DataMember]
        public Guid BillToCustomerId { get; set; }
        
        #endregion

        #region ShipWeightExtendedAmount
        
        [DataMember]
        public decimal ShipWeightExtendedAmount { get; set; }
        
        #endregion

        #region MillWeightExtendedAmount

        [DataMember]
        public decimal MillWeightExtendedAmount { get; set; }
        
        #endregion

        #region InvoiceOnMill

        [DataMember]
        public bool InvoiceOnMillOn { get; set; }

        #endregion

        #region ShipmentType
        
        [DataMember]
        public ContractShipmentType ShipmentType { get; set; }
        
        #endregion

        #region Rates
        
        [DataMember]
        public List<FreightRateInformation> Rates { get; set; }
        
        #endregion

        #region ShipmentGrossWeight

        /// <summary>
        /// Only gross and tare are stored, and any net weight has to be derived from them.
        /// </summary>
        [DataMember]
        public decimal ShipmentGrossWeight { get; set; }

        #endregion

        #region ShipmentTareWeight

        [DataMember]
        public decimal ShipmentTareWeight { get; set; }

        #endregion

        #region ShipmentStatus

        [DataMember]
        public ShipmentStatus ShipmentStatus { get; set; }

        #endregion

        /// <summary>
        /// PackListHeadId is the one property the constructor leaves unset, so it starts as null.
        /// </summary>
        [DataMember]
        public Guid? PackListHeadId { get; set; }

        #endregion
    }
}
