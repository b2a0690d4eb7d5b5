/*
 * Holds one camera's name, device name, IP address and login as a bindable row. The two names
 * start as empty strings, while the address, user name and password stay null until something sets
 * them.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    /// <summary>
    /// One Jpegger camera with its address and credentials.
    /// </summary>
    public class CameraDetailDataViewModel : ViewModelLite
    {
        public CameraDetailDataViewModel()
        {
            CameraName = string.Empty;
            DeviceName = string.Empty;
        }
        public string CameraName { get; set; }
        public string DeviceName { get; set; }
        public string IpAddress { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
