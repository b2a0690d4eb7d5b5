/*
 * Carries a shipment's ship-from party as a data contract: its address, company, customer number
 * and order and shipment-head numbers as strings, with only ShipFromId and ShipmentId typed as
 * Guids.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Every property carries DataMember, so all of them are serialized.
    /// </summary>
    [DataContract]
    public class ShipFromDataModel
    {
        #region OrderNumber
        [DataMember]
        public string OrderNumber { get; set; }
        #endregion

        #region ShipFromAddress1
        [DataMember]
        public string ShipFromAddress1 { get; set; }
        #endregion

        #region ShipFromAddress2
        [DataMember]
        public string ShipFromAddress2 { get; set; }
        #endregion

        #region ShipFromCity
        [DataMember]
        public string ShipFromCity { get; set; }
        #endregion

        #region ShipFromCompany
        [DataMember]
        public string ShipFromCompany { get; set; }
        #endregion

        #region ShipFromCountry
        [DataMember]
        public string ShipFromCountry { get; set; }
        #endregion

        #region ShipFromCustomerNumber
        [DataMember]
        public string ShipFromCustomerNumber { get; set; }
        #endregion

        #region ShipFromId
        /// <summary>
        /// Nullable, so a shipment can have no linked ship-from record.
        /// </summary>
        [DataMember]
        public Guid? ShipFromId  { get; set; }
        #endregion

        #region ShipFromState
        [DataMember]
        public string ShipFromState { get; set; }
        #endregion

        #region ShipFromZip
        [DataMember]
        public string ShipFromZip { get; set; }
        #endregion

        #region ShipmentHeadNumber
        [DataMember]
        public string ShipmentHeadNumber { get; set; }
        #endregion

        #region ShipmentId
        /// <summary>
        /// Non-nullable, so an unset value serializes as Guid.Empty rather than being left out.
        /// </summary>
        [DataMember]
        public Guid ShipmentId { get; set; }
        #endregion
    }
}
