/*
 * Carries only a Guid Id key, with no other data.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class JpeggerImagesDataXLink
    {
        public System.Guid Id { get; set; }
    }
}
