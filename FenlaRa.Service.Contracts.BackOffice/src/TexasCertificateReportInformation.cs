/*
 * Holds the data for one certificate report: the certificate's numbers, yard and expiry, the
 * customer's name, sex flag, birth date, ID document number, state and type, address and phone. It
 * also holds ids for a customer image, thumbprint and signature, and raw bytes for the user
 * signature and a full image.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;


    public class TexasCertificateReportInformation
    {
       
       
        /// <summary>
        /// Each new instance gets three distinct random Guids for CustomerImageId, ThumbprintId and
        /// CustomerSignatureId rather than Guid.Empty, so a test against Guid.Empty cannot tell
        /// whether these were assigned.
        /// </summary>
        public TexasCertificateReportInformation()
        {
            DefaultNumber = string.Empty;
            ExpirationDate = null;
            YardName = string.Empty;
            StateRegistrationNumber = string.Empty;
            IsRenewal = false;
            CustomerName = string.Empty;
            IsFemale = false;
            DateOfBirth = null;
            IdNumber = string.Empty;
            IdState = string.Empty;
            // IsDlIdType, IsMilitaryIdType and IsIdCardType are three independent flags, all false
            // by default, and nothing here limits how many of them are true.
            IsDlIdType = false;
            IsMilitaryIdType = false;
            IsIdCardType = false;
            Address1 = string.Empty;
            Address2 = string.Empty;
            Phone = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            ThumbprintUnavailable = false;
            CustomerImageId = Guid.NewGuid();
            ThumbprintId = Guid.NewGuid();
            CustomerSignatureId = Guid.NewGuid();
            // The byte arrays start empty rather than null, so a Length of 0 marks no bytes and
            // code reading a fresh instance meets no null.
            UserSignature = new byte[0];
            // DateCreated uses DateTime.Now directly, so it holds local machine time at
            // construction, while some other contracts in this namespace take dates from
            // DateHelper.Now().
            DateCreated = DateTime.Now;
            FullImage = new byte[0];


        }

        [DataMember(IsRequired = true)]
        public string DefaultNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string StateRegistrationNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsRenewal { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsFemale { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateOfBirth { get; set; }

        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string IdState { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsDlIdType { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsMilitaryIdType { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsIdCardType { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }


        /// <summary>
        /// ThumbprintUnavailable is stored separately from ThumbprintId, and setting it does not
        /// clear or replace the id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ThumbprintUnavailable { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerImageId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ThumbprintId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerSignatureId { get; set; }
        [DataMember(IsRequired = true)]
        public byte[] UserSignature { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] FullImage { get; set; }
       
       

    



    }


}
