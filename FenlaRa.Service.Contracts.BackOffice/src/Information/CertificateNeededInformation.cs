/*
 * Describes one certificate that a transaction needs, as a plain data object: its identity and
 * text, which commodities it concerns, its linked certificate and type, and several yes/no flags.
 * The constructor assigns every property, so nothing is left unset after construction, though
 * three properties start as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class CertificateNeededInformation
    {
        /// <summary>
        /// Id starts as Guid.Empty, so a new instance has no identity until one is assigned;
        /// strings start empty and all four flags start false.
        /// </summary>
        public CertificateNeededInformation()
        {
            Id = Guid.Empty;
            CodeValue = string.Empty;
            Description = string.Empty;
            IsCustomerProvided = false;
            CommodityId = null;
            CommodityDescription = string.Empty;
            IsPending = false;
            RelatedCertificate = null;
            CertificateType = null;
            SaveToTicketsOnClose = false;
            RestrictsAllCommodities = false;
            NeededForPurchase = false;
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the CodeValue.
        /// </summary>
        /// <value>
        /// The CodeValue.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>
        /// The Description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the IsCustomerProvided.
        /// </summary>
        /// <value>
        /// The IsCustomerProvided.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool IsCustomerProvided { get; set; }


        /// <summary>
        /// Starts as null, not as an empty list, so code reading it must test for null before
        /// iterating or adding.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityDescription { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPending { get; set; }

        /// <summary>
        /// Starts as null, as does CertificateType below, so both need a null check before their
        /// members are read.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CertificateInformation RelatedCertificate { get; set; }

        [DataMember(IsRequired = true)]
        public CertificateTypeInformation CertificateType { get; set; }

        [DataMember(IsRequired = true)]
        public bool SaveToTicketsOnClose { get; set; }

        /// <summary>
        /// A separate flag; nothing in this class keeps it consistent with the CommodityId list.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool RestrictsAllCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public bool NeededForPurchase { get; set; }
    }
}
