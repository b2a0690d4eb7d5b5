/*
 * Carries a certificate as it appears in a list, pairing ids with display text for the customer,
 * user, certificate type and yard. Unlike CertificateInformation, Id starts as Guid.Empty rather
 * than a new Guid, so the id comes from whoever fills the row. Strings start empty, flags start
 * false and Status starts at 0. DateCreated and LastModifiedDate both come from DateHelper.Now().
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateListInformation
    {
        #region Constructor

        public CertificateListInformation()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            Customer = string.Empty;
            User = string.Empty;
            CertificateTypeId = Guid.Empty;
            CertificateType = string.Empty;
            // ApplicationType is a nullable int that starts as null, so a row with no application
            // type can be told apart from one whose value is 0.
            ApplicationType = null;
            CertificateNumber = string.Empty;
            DateCreated = DateHelper.Now();
            LastModifiedDate = DateHelper.Now();
            // LastPrinted and ExpirationDate stay null until a caller assigns them.
            LastPrinted = null;
            ExpirationDate = null;
            BatchPrint = false;
            Status = 0;
            Yard = string.Empty;
            // IsApplication, IsScan and IsProvidedByCustomer are independent bools, and nothing
            // here stops more than one of them from being true.
            IsApplication = false;
            IsScan = false;
            IsProvidedByCustomer = false;
        }
        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string Customer { get; set; }

        [DataMember(IsRequired = true)]
        public string User { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CertificateTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public string CertificateType { get; set; }

        [DataMember(IsRequired = true)]
        public int? ApplicationType { get; set; }

        [DataMember(IsRequired = true)]
        public string CertificateNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastModifiedDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool BatchPrint { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LastPrinted { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }

        [DataMember(IsRequired = true)]
        public string Yard { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsApplication { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsScan { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsProvidedByCustomer { get; set; }

        #endregion
    }
}
