/*
 * Carries the fields for one customer's certificate card: the certificate number, the customer's
 * name and address, an expiration date, the yard's name and address, a dealer identifier, two
 * image byte arrays and an image id. The constructor sets each of these strings to empty, both
 * byte arrays to fresh empty arrays and CustomerImageId to a new random Guid. CustomerNumber is
 * the only string it leaves unassigned.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CashTransactionCardInformation 
    {
        #region Constructor

        public CashTransactionCardInformation()
        {
            CertificateNumber = string.Empty;
            CustomerName = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            // ExpirationDate is nullable and starts as null, meaning no date is set; readers need
            // to check HasValue before using Value.
            ExpirationDate = null;
            YardName = string.Empty;
            DealerIdentifier = string.Empty;
            // Each new instance gets its own Guid, so two cards built without overriding this
            // value never share an image id, even when no image is present.
            CustomerImageId = Guid.NewGuid(); 
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            YardCity = string.Empty;
            YardState = string.Empty;
            YardZip = string.Empty; 
            // Empty arrays instead of null let callers read Length or copy the bytes without a
            // null check; a length of 0 means there is no image.
            LogoImage = new byte[0];
            FullImage = new byte[0];
        }

        #endregion  

        #region Properties

        [DataMember(IsRequired = true)]
        public string CertificateNumber { get; set; }
       
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }
       
        [DataMember(IsRequired = true)]
        public string State { get; set; }
       
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
     
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
       
        [DataMember(IsRequired = true)]
        public string DealerIdentifier { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerImageId { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] LogoImage { get; set; }
         
        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// CustomerNumber is not assigned in the constructor, so it starts as null, unlike the
        /// other strings.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] FullImage { get; set; }


        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }

        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        [DataMember(IsRequired = true)]
        public string YardZip { get; set; }

        #endregion 
    }
}
