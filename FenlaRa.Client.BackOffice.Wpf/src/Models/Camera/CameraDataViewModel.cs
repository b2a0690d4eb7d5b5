using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    /// <summary>
    /// A Jpegger camera group: its name and the cameras in it.
    /// </summary>
    public class CameraDataViewModel : ViewModelLite
    {
        public CameraDataViewModel()
        {
            CameraName = string.Empty;
            Cameras = new List<CameraDetailDataViewModel>();
        }
        public string CameraName { get; set; }
        public List<CameraDetailDataViewModel> Cameras { get; set; }
    }
}
