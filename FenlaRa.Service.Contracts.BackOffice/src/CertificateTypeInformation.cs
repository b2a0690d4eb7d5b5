/*
 * Holds the full settings of one certificate type. These are its code and description, an optional
 * report, expiration settings, usage and saving flags, the originating yard, related commodity ids
 * and a parameter list. A new instance gets a fresh Id, null for every optional value and false
 * for every flag. It also gets an empty RelatedCommodities list and a new ParameterList, so both
 * collections can be used right away.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateTypeInformation
    {
        #region Constructor

        public CertificateTypeInformation()
        {
            Id = Guid.NewGuid();
            // ReportId and ReportName start as null rather than Guid.Empty and an empty string.
            // Nothing in this class links the two, so one can be set without the other.
            ReportId = null;
            ReportName = null;
            Code = string.Empty;
            Description = string.Empty;
            IsProvidedByCustomer = false;
            ApplicationType = null;
            // The four nullable ints start as null, which lets a stored 0 be told apart from an
            // unset value. TimeToExpiration and ExpirationDateType are separate fields, and
            // nothing checks that both are set together.
            DefaultNumberType = null;
            TimeToExpiration = null;
            ExpirationDateType = null;
            IsOneTimeUse = false;
            ApplyAllCommodities = false;
            SaveToCustCerts = false;
            SaveToImagesOnTktClose = false;
            OriginationYardId = Guid.Empty;
            // RelatedCommodities holds only ids, and ApplyAllCommodities is a separate flag.
            // Nothing here clears the list when the flag is true.
            RelatedCommodities = new List<Guid>();
            ParameterList = new ParameterList();
            AutoGenerateCertificate = false;
            IsDisabled = false;
        }

        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportName { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsProvidedByCustomer { get; set; }

        [DataMember(IsRequired = true)]
        public int? ApplicationType { get; set; }

        [DataMember(IsRequired = true)]
        public int? DefaultNumberType { get; set; }

        [DataMember(IsRequired = true)]
        public int? TimeToExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public int? ExpirationDateType { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsOneTimeUse { get; set; }

        [DataMember(IsRequired = true)]
        public bool ApplyAllCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public bool SaveToCustCerts { get; set; }

        [DataMember(IsRequired = true)]
        public bool SaveToImagesOnTktClose { get; set; }

        [DataMember(IsRequired = true)]
        public Guid OriginationYardId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> RelatedCommodities { get; set; }

        /// <summary>
        /// Commodity is not assigned in the constructor, so it starts as null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public ParameterList ParameterList { get; set; }

        [DataMember(IsRequired = true)]
        public bool AutoGenerateCertificate { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        #endregion
    }
}
