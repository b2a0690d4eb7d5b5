/*
 * Holds one ticket image row as strings, like the shipment image row but with an extra event code,
 * and Display names matching upper-case column names.
 */
using System.ComponentModel.DataAnnotations;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class TicketImageModel
    {
        /// <summary>
        /// Id-like fields default to "0" and text fields, including Event_Code, to empty, so no
        /// property starts as null when a column is absent.
        /// </summary>
        public TicketImageModel()
        {
            Ticket_Nbr = "0";
            Camera_Name = string.Empty;
            Sys_Date_Time = string.Empty;
            Blob_Id = "0";
            Flip_Flags = "0";
            Event_Code = string.Empty;
        }

        [Display(Name = "TICKET_NBR")]
        public string Ticket_Nbr { get; set; }

        [Display(Name = "CAMERA_NAME")]
        public string Camera_Name { get; set; }

        [Display(Name = "SYS_DATE_TIME")]
        public string Sys_Date_Time { get; set; }

        [Display(Name = "BLOB_ID")]
        public string Blob_Id { get; set; }

        [Display(Name = "FLIP_FLAGS")]
        public string Flip_Flags { get; set; }

        [Display(Name = "EVENT_CODE")]
        public string Event_Code { get; set; }
    }
}
