/*
 * List view of a certificate type, with display strings for the commodity and yard and an enum
 * summary of its commodities. Id starts as Guid.Empty for the caller to fill. Strings start empty,
 * the nullable ints start null, the flags start false, and CommoditiesDetail starts as
 * CertificateTypeCommodities.None.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateTypeListInformation
    {
        #region Constructor

        public CertificateTypeListInformation()
        {
            Id = Guid.Empty;
            Code = string.Empty;
            Description = string.Empty;
            // TimeToExpiration, ExpirationDateType and DefaultNumberType start as null, so an
            // unset value is distinct from 0.
            TimeToExpiration = null;
            ExpirationDateType = null;
            IsOneTimeUse = false;
            IsProvidedByCustomer = false;
            ApplyAllCommodities = false;
            // CommoditiesDetail and ApplyAllCommodities are set independently, and the class does
            // not reconcile them. A reader sees whatever values the caller wrote into each.
            CommoditiesDetail = CertificateTypeCommodities.None;
            Commodity = string.Empty;
            Yard = string.Empty;
            DefaultNumberType = null;
            AutoGenerateCertificate = false;
            IsDisabled = false;
        }
        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public int? TimeToExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public int? ExpirationDateType { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsOneTimeUse { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsProvidedByCustomer { get; set; }

        [DataMember(IsRequired = true)]
        public bool ApplyAllCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public CertificateTypeCommodities CommoditiesDetail { get; set; }

        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public string Yard { get; set; }

        [DataMember(IsRequired = true)]
        public int? DefaultNumberType { get; set; }

        /// <summary>
        /// ApplicationType and SaveToCustCerts are not assigned in the constructor, so they rely on
        /// their default values, null and false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? ApplicationType { get; set; }

        [DataMember(IsRequired = true)]
        public bool SaveToCustCerts { get; set; }

        [DataMember(IsRequired = true)]
        public bool AutoGenerateCertificate { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        #endregion
    }
}
