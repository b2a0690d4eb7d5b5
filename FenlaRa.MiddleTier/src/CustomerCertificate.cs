/*
 * Records one certificate issued to a customer. It holds the customer, user, issuing yard and
 * certificate type it belongs to, along with its number, dates, status, flags and a set of images.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CustomerCertificate
    {
        /// <summary>
        /// Starts CertificateImages as an empty set so images can be added to a new certificate
        /// without a null check.
        /// </summary>
        public CustomerCertificate()
        {
            this.CertificateImages = new HashSet<CertificateImage>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid IssuingYardId { get; set; }
        public System.Guid CertificateTypeId { get; set; }
        public string CertificateNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        public System.DateTime LastModifiedDate { get; set; }
        public Nullable<System.DateTime> LastPrinted { get; set; }
        public Nullable<System.DateTime> ExpirationDate { get; set; }
        public bool BatchPrint { get; set; }
        public bool IsRenewal { get; set; }
        public bool IsApplication { get; set; }
        /// <summary>
        /// Status is a bare int, and its values are not defined in this class.
        /// </summary>
        public int Status { get; set; }
        public bool IsScan { get; set; }
    
        public virtual ICollection<CertificateImage> CertificateImages { get; set; }
        public virtual CertificateType CertificateType { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
