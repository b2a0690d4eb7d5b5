/*
 * Names one camera by CameraName for the yard given by YardId.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class LiveFeedCameraExempt
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public string CameraName { get; set; }
    }
}
