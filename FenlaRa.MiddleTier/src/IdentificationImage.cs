/*
 * Stores identification images for one customer as raw bytes, namely a full image, a face image
 * and a signature image, with a creation date.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class IdentificationImage
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.DateTime DateCreated { get; set; }
        public byte[] FullImage { get; set; }
        public byte[] FaceImage { get; set; }
        public byte[] SignatureImage { get; set; }
    
        public virtual Customer Customer { get; set; }
    }
}
