/*
 * Extends ShipmentItemInformation with invoice fields. These are three nullable ids with matching
 * text for ThirdPartyPurchases, ThirdPartySales and ThirdPartyCogs, a commodity type with its id,
 * a mill ticket number and a class code. With no constructor here, these strings start null and
 * CommodityTypeUdlvId starts at Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class InvoiceShipmentItemInformation : ShipmentItemInformation
    {
        #region Data Members

        /// <summary>
        /// The three ThirdParty ids are nullable, so null is a valid value for each, unlike
        /// CommodityTypeUdlvId, which always holds a Guid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ThirdPartyPurchasesUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ThirdPartySalesUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ThirdPartyCogsUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string ThirdPartyPurchases { get; set; }

        [DataMember(IsRequired = true)]
        public string ThirdPartySales { get; set; }

        [DataMember(IsRequired = true)]
        public string ThirdPartyCogs { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityType { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityTypeUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string MillTicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ClassCodeId { get; set; }
        #endregion
    }
}
