/*
 * Holds three string fields of an image record, each tagged with an upper-case Display name.
 */
using System.ComponentModel.DataAnnotations;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ImageModel
    {
        [Display(Name = "CAPTURE_SEQ_NBR")]
        public string CAPTURE_SEQ_NBR { get; set; }

        [Display(Name = "TICKET_NBR")]
        public string TICKET_NBR { get; set; }

        [Display(Name = "CAMERA_NAME")]
        public string CAMERA_NAME { get; set; }
    }
}
