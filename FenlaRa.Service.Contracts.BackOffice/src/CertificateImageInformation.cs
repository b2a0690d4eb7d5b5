/*
 * Holds one stored certificate image: its own Id, the CertificateId it belongs to, the image bytes
 * and a creation time. A new instance gets a fresh Id, Guid.Empty for CertificateId, an empty byte
 * array and the DateHelper.Now() time.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateImageInformation
    {
        #region Constructor

        public CertificateImageInformation()
        {
            Id = Guid.NewGuid();
            CertificateId = Guid.Empty;
            CertificateImage = new byte[0];
            DateCreated = DateHelper.Now();
        }
        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CertificateId { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] CertificateImage { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        #endregion
    }
}
