/*
 * Holds two property-only data shapes: a report data-source model that pairs a Telerik
 * ObjectDataSource with a success flag, and a flat record of image capture fields. Neither type
 * has behaviour beyond storing values.
 */
using System.Xml.Serialization;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using Telerik.Reporting;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ReportDataSourceModel
    {
        /// <summary>
        /// DataSource starts as a new, empty ObjectDataSource, so readers get a non-null object
        /// until a caller replaces it; the setter still accepts null.
        /// </summary>
        public ReportDataSourceModel()
        {
            DataSource = new ObjectDataSource();
        }

        public ObjectDataSource DataSource
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to false, so a model that no caller updates reads as a failed setup.
        /// </summary>
        public bool Success
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Every property is a string, so numeric, flag and date-time fields such as Weight, Amount,
    /// Man_Weight_Flag and Sys_Date_Time arrive as text and must be parsed by whoever uses them.
    /// </summary>
    public class JpeggerImageData
    {
        public string Capture_Seq_Nbr { get; set; }
        public string Sys_Seq_Nbr { get; set; }
        public string Ticket_Nbr { get; set; }
        public string Location { get; set; }
        public string Camera_Name { get; set; }
        public string Camera_Group { get; set; }
        public string Tag_Nbr { get; set; }
        public string Receipt_Nbr { get; set; }
        public string Tare_Seq_Nbr { get; set; }
        public string Transaction_Type { get; set; }
        public string Event_Code { get; set; }
        public string Image_Delayed { get; set; }
        public string Slave_Seq { get; set; }
        public string Needs_Forward { get; set; }
        public string Sys_Date_Time { get; set; }
        public string App_Date_Time { get; set; }
        public string Swx_Date_Time { get; set; }
        public string Cust_Name { get; set; }
        public string Cust_Nbr { get; set; }
        public string Weight { get; set; }
        public string Cmdy_Nbr { get; set; }
        public string Cmdy_Name { get; set; }
        public string Man_Weight_Flag { get; set; }
        public string Branch_Code { get; set; }
        public string Ticket_Type { get; set; }
        public string Amount { get; set; }
        public string Slave_Ip { get; set; }
        public string Initials { get; set; }
        public string Contract_Name { get; set; }
        public string Contract_Id { get; set; }
        public string Payment_Type { get; set; }
        public string Bank_Code { get; set; }
        public string Sent_To_Leads { get; set; }
        public string Flag2 { get; set; }
        public string Flag3 { get; set; }
        public string Blob_Id { get; set; }
        /// <summary>
        /// File_Name, File_Name_Saved and Filename are three separate properties; nothing here
        /// links or syncs their values.
        /// </summary>
        public string File_Name{ get; set; }
        public string File_Name_Saved { get; set; }
        public string Filename { get; set; }
    }
}
