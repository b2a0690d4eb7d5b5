namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// The fields of a Jpegger command; each field that has a value is sent as name=&lt;value&gt;.
    /// </summary>
    public class JpeggerInformation
    {
        public string Table { get; set; }
        public string Sql { get; set; }
        public string Camera_Name { get; set; }
        public string Location { get; set; }
        public string Event_Code { get; set; }
        public string Ticket_Nbr { get; set; }
        public string Receipt_Nbr { get; set; }
        public string Cust_Name { get; set; }
        public string Cust_Nbr { get; set; }
        public string Cert_Nbr { get; set; }
        public string Amount { get; set; }
        public string File_Name { get; set; }
    }

    /// <summary>
    /// A row of the Blobs table: the sizes of the stored preview and full image.
    /// </summary>
    public class BlobModel
    {
        public string Blob_Id { get; set; }
        public string Preview { get; set; }
        public string Jpeg_Image { get; set; }
    }
}
