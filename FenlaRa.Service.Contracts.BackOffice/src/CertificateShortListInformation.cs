/*
 * A reduced certificate view that holds only the ids, the number, the last modification time, the
 * expiration date, the batch-print and application flags, and the status. All ids start as
 * Guid.Empty for the caller to supply. LastModifiedDate is stamped from DateHelper.Now() when the
 * object is built.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateShortListInformation
    {
        #region Constructor

        public CertificateShortListInformation()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            CertificateTypeId = Guid.Empty;
            CertificateNumber = string.Empty; 
            LastModifiedDate = DateHelper.Now();
            // ExpirationDate is the only nullable date here and starts as null. LastModifiedDate
            // is a non-nullable DateTime, so it always holds a value.
            ExpirationDate = null;
            BatchPrint = false;
            IsApplication = false;
            // Status starts at 0, with no range check.
            Status = 0;
        }

        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CertificateTypeId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CertificateNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastModifiedDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool BatchPrint { get; set; }
         
        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsApplication { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        #endregion
    }
}
