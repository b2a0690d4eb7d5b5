/*
 * Holds one shipment image row from the image server as strings, with Display names matching
 * upper-case column names.
 */
using System.ComponentModel.DataAnnotations;


namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ShipmentImageModel
    {
        /// <summary>
        /// Id-like fields default to "0" and text fields to empty, so no property starts as null
        /// even when a row omits a column.
        /// </summary>
        public ShipmentImageModel()
        {
            Ticket_Nbr = "0";
            Camera_Name = string.Empty;
            Sys_Date_Time = string.Empty;
            Blob_Id = "0";
            Flip_Flags = "0";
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

    }
}
