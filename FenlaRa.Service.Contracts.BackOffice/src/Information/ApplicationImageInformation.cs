/*
 * Holds an image as raw bytes, tied to a yard and an ApplicationImageType and carrying an Enabled
 * flag, for transfer as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ApplicationImageInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public ApplicationImageType ImageType { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] Image { get; set; }

        [DataMember(IsRequired = true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Leaves Image null and ImageType at BuyBackground, so a default instance has no picture
        /// and both ids equal Guid.Empty.
        /// </summary>
        public ApplicationImageInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            ImageType = ApplicationImageType.BuyBackground;
            Image = null;
            Enabled = false;
        }

        /// <summary>
        /// Mints a fresh Id with Guid.NewGuid and keeps a reference to the caller's byte array
        /// rather than a copy, so later changes to that array show through.
        /// </summary>
        public ApplicationImageInformation(Guid yardId, ApplicationImageType imageType, byte[] image, bool enabled)
        {
            Id = Guid.NewGuid();
            YardId = yardId;
            ImageType = imageType;
            Image = image;
            Enabled = enabled;
        }
    }
}
