/*
 * Carries the certificate state of one customer for one certificate type: whether a certificate
 * exists, when it expires and whether it is expired.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;

    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class CheckCustomerCertificatesInformation
    {
        public CheckCustomerCertificatesInformation()
        {

            CertificateTypeId = Guid.Empty;
            ExpirationDate = null;
            IsExpired = false;
            CertificateExist = false;

        }

        [DataMember(IsRequired = true)]
        public Guid CertificateTypeId { get; set; }   

        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// IsExpired is stored on its own and nothing here derives it from ExpirationDate, so the
        /// two agree only if whoever fills the object sets both.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsExpired { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool CertificateExist { get; set; }
    }
}
