/*
 * Links a camera, by name, to one BelmeVexService row through BelmeVexServiceId and its
 * navigation.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class BelmeVexServiceCameraXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid BelmeVexServiceId { get; set; }
        public string CameraName { get; set; }
    
        public virtual BelmeVexService BelmeVexService { get; set; }
    }
}
