/*
 * Describes one certificate record: its owner, its type, its number, several dates, the issuing
 * yard and a set of state flags. The constructor gives it a new Id and leaves every other id as
 * Guid.Empty. It sets DateCreated and LastModifiedDate from DateHelper.Now() and sets every flag
 * to false.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateInformation
    {
        #region Constructor

        public CertificateInformation()
        {
            Id = Guid.NewGuid(); 
            CustomerId = Guid.Empty;
            UserId = Guid.Empty;
            CertificateTypeId = Guid.Empty;
            CertificateNumber = string.Empty;
            // DateCreated and LastModifiedDate come from two separate DateHelper.Now() calls, so
            // they can differ by the time between the calls. Nothing in this class updates
            // LastModifiedDate later.
            DateCreated = DateHelper.Now();
            LastModifiedDate = DateHelper.Now();
            // LastPrinted and ExpirationDate are nullable and stay null until a caller assigns
            // them.
            LastPrinted = null;
            ExpirationDate = null;
            BatchPrint = false;
            IsDisabled = false;
            IssuingYardId = Guid.Empty;
            IsRenewal = false;
            IsApplication = false;
            // Status is an int that starts at 0; the class gives its values no meaning and does no
            // range check.
            Status = 0;
            IsScan = false;
        }
        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CertificateTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public string CertificateNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastModifiedDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool BatchPrint { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LastPrinted { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid IssuingYardId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsRenewal { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsApplication { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsScan { get; set; }

        #endregion
    }
}
