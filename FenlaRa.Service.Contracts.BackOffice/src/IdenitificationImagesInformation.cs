/*
 * Carries a customer's identification scan as three byte arrays (the full image, the face and the
 * signature), along with a fresh id and a creation time taken from DateHelper.Now(). The
 * constructor leaves all three arrays null, so code reading an instance built in code must allow
 * for missing images.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class IdenitificationImagesInformation
    {
        public IdenitificationImagesInformation()
        {
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            DateCreated = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)] 
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)] 
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)] 
        public byte[] FullImage { get; set; }
        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }
        [DataMember(IsRequired = true)]
        public byte[] SignatureImage { get; set; }
    }
}
