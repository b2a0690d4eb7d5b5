namespace FenlaRa.Client.BackOffice.Wpf.Models.Camera
{
    /// <summary>
    /// A camera row as the Jpegger server returns it.
    /// </summary>
    public class CameraType
    {
        /// <summary>
        /// "1" when the camera streams MJPEG, otherwise it serves single stills.
        /// </summary>
        public string IsMJPEG { get; set; }
    }
}
