/*
 * Holds text templates for Jpegger calls: two call wrappers and SQL statements with string.Format
 * placeholders. The SQL templates select cameras, camera groups, and ticket, shipment or customer
 * certificate images. Others look up a capture sequence number, check whether a table column
 * exists, set hidden to 0 on shipment rows, or write booking, customer, contract and container
 * values into shipment rows. Every SQL template but DoesColumnExistSql has a YardFiltered twin
 * that adds a yard id condition and one more placeholder. Every member is a constant, so nothing
 * here runs a query; callers fill the placeholders and send the text.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Placeholders are positional, and their order differs between twins, so match arguments by
    /// index. TicketImagesSql takes ticket {0} and receipt {1}. YardFilteredTicketImagesSql takes
    /// ticket {0}, yard {1} and receipt {2}. YardFilteredTicketImagesByLocationSql takes ticket
    /// {0}, location {1}, yard {2} and receipt {3}. YardFilteredUpdateShipmentPictures needs eight
    /// arguments, with the yard last at {7}. Every yard id is inserted inside single quotes. An IN
    /// ({n}) slot takes a ready-made list such as 'Cam1','Cam2', which the caller must fill with at
    /// least one item.
    /// </summary>
    public static class JpeggerConstants
    {
        #region Constants
        /// <summary>
        /// Used as the first argument to a call format, it yields text such as "SQL SELECT * FROM
        /// cameras !". The {0} slot is followed by one space before {1}, so this value needs no
        /// trailing space of its own.
        /// </summary>
        public const string SQL = "SQL";
        /// <summary>
        /// Names the column that the ticket image templates match in their OR condition, where it
        /// appears in lower case as receipt_nbr. The templates put the receipt value in a different
        /// slot in each variant: {1}, {2} or {3}.
        /// </summary>
        public const string RECEIPTNUMBER = "Receipt_Nbr";
        /// <summary>
        /// Matches the first column that the ticket and shipment image templates select. The
        /// capture sequence templates filter on ticket_nbr. The certificate image templates select
        /// cust_nbr first instead, so they have no Ticket_Nbr column.
        /// </summary>
        public const string TICKETNUMBER = "Ticket_Nbr";
        #endregion

        #region Jpegger SQL Calls

        /// <summary>
        /// JPEGGER_CALL and JPEGGER_TOP1_SQL_CALL hold the same text, so they produce identical
        /// output. JPEGGER_SQL_CALL places rows=&lt;1000&gt; right after {1} with no space. For
        /// example, format(JPEGGER_SQL_CALL, "SQL", " SELECT * FROM cameras ") gives "SQL  SELECT *
        /// FROM cameras rows=&lt;1000&gt;!". Most SQL templates here already end in a space.
        /// DoesColumnExistSql ends in "AS Result", so that word would run into the row text.
        /// </summary>
        public const string JPEGGER_CALL = "{0} {1}!";

        // this is used when you only need one row returned
        public const string JPEGGER_TOP1_SQL_CALL = "{0} {1}!"; 

        // this is used when you need multiple rows returned
        public const string JPEGGER_SQL_CALL = "{0} {1}rows=<1000>!";

        #endregion

        #region sql statements

        /// <summary>
        /// Gets/sets CameraByNameSql
        /// </summary>
        public const string CameraByNameSql = 
        @" SELECT T.Id, C.Camera_Name, T.Description, T.Url, T.IsNetCam, T.MultiSource, T.AuthType, T.IsMJPEG  " +
        @" FROM Cameras AS C INNER JOIN      " +
        @"      Camera_Types AS T ON C.Camera_Type = T.Id " +
        @" WHERE C.Camera_Name = '{0}' ";


        /// <summary>
        /// Gets/sets YardFilteredCameraByNameSql
        /// </summary>
        public const string YardFilteredCameraByNameSql = 
        @" SELECT T.Id, C.Camera_Name, T.Description, T.Url, T.IsNetCam, T.MultiSource, T.AuthType, T.IsMJPEG  " +
        @" FROM Cameras AS C INNER JOIN      " +
        @"      Camera_Types AS T ON C.Camera_Type = T.Id " +
        @" WHERE C.Camera_Name = '{0}'  " +
        @"   AND C.YardId = '{1}' ";

        /// <summary>
        /// Gets/sets DoesColumnExistSql
        /// </summary>
        public const string DoesColumnExistSql =
        @" SELECT CASE WHEN EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{0}' AND COLUMN_NAME = '{1}') THEN '1' ELSE '0' END AS Result";


        /// <summary>
        /// Gets/sets CamerasWithUrlSql
        /// </summary>
        public const string CamerasWithUrlSql =
        @" SELECT C.*  " +
        @" FROM Cameras AS C INNER JOIN " +
        @"       Camera_Types AS T ON C.Camera_Type = T.Id " +
        @" WHERE URL IS NOT NULL " +
        @"       AND IsNetCam = 1 " +
        @"       AND (NOT (C.Camera_Name IN ({0}))) " +
        @" ORDER BY C.Camera_Name ";

        /// <summary>
        /// Gets/sets YardFilteredCamerasWithUrlSql
        /// </summary>
        public const string YardFilteredCamerasWithUrlSql = 
        @" SELECT C.*  " +
        @" FROM Cameras AS C INNER JOIN " +
        @"       Camera_Types AS T ON C.Camera_Type = T.Id " +
        @" WHERE URL IS NOT NULL " +
        @"       AND IsNetCam = 1 " +
        @"       AND C.YardId = '{0}' " +
        @"       AND (NOT (C.Camera_Name IN ({1}))) " +
        @" ORDER BY C.Camera_Name ";

        /// <summary>
        /// Gets/sets TicketImagesSql
        /// </summary>
        public const string TicketImagesSql =
        @" SELECT I.Ticket_Nbr, I.Camera_Name, I.Sys_Date_Time, I.Blob_Id, C.Flip_Flags, I.Event_Code " +
        @" FROM     Images_Data AS I INNER JOIN     Cameras AS C ON I.Camera_Name = C.Camera_Name " +
        @" WHERE     (I.ticket_nbr = '{0}' OR I.receipt_nbr = '{1}') " +
        @"     ORDER BY I.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets YardFilteredTicketImagesSql
        /// </summary>
        public const string YardFilteredTicketImagesSql =
        @" SELECT I.Ticket_Nbr, I.Camera_Name, I.Sys_Date_Time, I.Blob_Id, C.Flip_Flags, I.Event_Code " +
        @" FROM     Images_Data AS I INNER JOIN     Cameras AS C ON I.Camera_Name = C.Camera_Name " +
        @" WHERE     (I.ticket_nbr = '{0}' OR I.receipt_nbr = '{2}') " +
        @"     AND I.YardId = '{1}'  ORDER BY I.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets TicketImagesByLocationSql
        /// </summary>
        public const string TicketImagesByLocationSql = 
        @" SELECT I.Ticket_Nbr, I.Camera_Name, I.Sys_Date_Time, I.Blob_Id, C.Flip_Flags, I.Event_Code " +
        @" FROM     Images_Data AS I INNER JOIN     Cameras AS C ON I.Camera_Name = C.Camera_Name " +
        @" WHERE     (I.ticket_nbr = '{0}' OR I.receipt_nbr = '{2}') " +
        @"     AND I.Location = '{1}'  ORDER BY I.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets YardFilteredTicketImagesByLocationSql
        /// </summary>
        public const string YardFilteredTicketImagesByLocationSql = 
        @" SELECT I.Ticket_Nbr, I.Camera_Name, I.Sys_Date_Time, I.Blob_Id, C.Flip_Flags, I.Event_Code " +
        @" FROM     Images_Data AS I INNER JOIN     Cameras AS C ON I.Camera_Name = C.Camera_Name " +
        @" WHERE     (I.ticket_nbr = '{0}' OR I.receipt_nbr = '{3}') " +
        @"     AND I.Location = '{1}'     AND I.YardId = '{2}'  ORDER BY I.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets ShipmentImagesSql
        /// </summary>
        public const string ShipmentImagesSql =
        @" SELECT S.Ticket_Nbr, S.Camera_Name, S.Sys_Date_Time, S.Blob_Id, C.Flip_Flags " +
        @" FROM     Shipments_Data AS S INNER JOIN     Cameras AS C ON S.Camera_Name = C.Camera_Name " +
        @" WHERE     S.ticket_nbr = '{0}' " +
        @"     ORDER BY S.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets YardFilteredShipmentImagesSql
        /// </summary>
        public const string YardFilteredShipmentImagesSql =
        @" SELECT S.Ticket_Nbr, S.Camera_Name, S.Sys_Date_Time, S.Blob_Id, C.Flip_Flags " +
        @" FROM     Shipments_Data AS S INNER JOIN     Cameras AS C ON S.Camera_Name = C.Camera_Name " +
        @" WHERE     S.ticket_nbr = '{0}' " +
        @"     AND S.YardId = '{1}' " +
        @"     ORDER BY S.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets ShipmentImagesByLocationSql
        /// </summary>
        public const string ShipmentImagesByLocationSql =
        @" SELECT S.Ticket_Nbr, S.Camera_Name, S.Sys_Date_Time, S.Blob_Id, C.Flip_Flags " +
        @" FROM     Shipments_Data AS S INNER JOIN     Cameras AS C ON S.Camera_Name = C.Camera_Name " +
        @" WHERE     S.ticket_nbr = '{0}' " +
        @"     AND S.Location = '{1}'  ORDER BY S.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets YardFilteredShipmentImagesByLocationSql
        /// </summary>
        public const string YardFilteredShipmentImagesByLocationSql = 
        @" SELECT S.Ticket_Nbr, S.Camera_Name, S.Sys_Date_Time, S.Blob_Id, C.Flip_Flags " +
        @" FROM     Shipments_Data AS S INNER JOIN     Cameras AS C ON S.Camera_Name = C.Camera_Name " +
        @" WHERE     S.ticket_nbr = '{0}' " +
        @"     AND S.Location = '{1}'     AND S.YardId = '{2}'  ORDER BY S.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets CertificateImages
        /// </summary>
        public const string CertificateImages = 
            @" SELECT I.cust_nbr, I.Camera_Name, I.Sys_Date_Time, I.Blob_Id, C.Flip_Flags " +
            @" FROM     Cust_Pics_Data AS I INNER JOIN     Cameras AS C ON I.Camera_Name = C.Camera_Name " +
            @" WHERE     I.cust_nbr = '{0}' " +
            @"     AND I.event_code Like '%Cert #{1}%' " +
            @"     ORDER BY I.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets YardFilteredCertificateImages
        /// </summary>
        public const string YardFilteredCertificateImages =
            @" SELECT I.cust_nbr, I.Camera_Name, I.Sys_Date_Time, I.Blob_Id, C.Flip_Flags " +
            @" FROM     Cust_Pics_Data AS I INNER JOIN     Cameras AS C ON I.Camera_Name = C.Camera_Name " +
            @" WHERE     I.cust_nbr = '{0}' " +
            @"     AND I.event_code Like '%Cert #{1}%' " +
            @"     AND I.YardId = '{2}' " +
            @"     ORDER BY I.sys_date_time DESC ";

        /// <summary>
        /// Gets/sets CaptureSequenceNumber
        /// </summary>
        public const string CaptureSequenceNumber =
        @" SELECT capture_seq_nbr  " +
        @" FROM images  WHERE ticket_nbr = '{0}' AND event_code = '{1}' AND location = '{2}'";

        /// <summary>
        /// Gets/sets YardFilteredCaptureSequenceNumber
        /// </summary>
        public const string YardFilteredCaptureSequenceNumber = 
        @" SELECT capture_seq_nbr  " +
        @" FROM images  WHERE ticket_nbr = '{0}' " +
        @"        AND event_code = '{1}' " +
        @"        AND location = '{2}' " +
        @"        AND yardId = '{3}' ";

        /// <summary>
        /// Gets/sets HideShipments
        /// </summary>
        public const string HideShipments =
        @" UPDATE shipments_data " +
        @" SET hidden = 0 " +
        @" WHERE TICKET_NBR='{0}' " +
        @"       And Location='{1}' " +
        @"       And event_code IN ({2}) ";

        /// <summary>
        /// Gets/sets YardFilteredHideShipments
        /// </summary>
        public const string YardFilteredHideShipments =
        @" UPDATE shipments_data " +
        @" SET hidden = 0 " +
        @" WHERE TICKET_NBR='{0}' " +
        @"       And Location='{1}' " +
        @"       And event_code IN ({2}) " +
        @"       AND yardId = '{3}' ";

        /// <summary>
        /// Gets/sets UpdateShipmentPictures
        /// </summary>
        public const string UpdateShipmentPictures = 
        @" UPDATE shipments_data " +
        @" SET booking_nbr='{0}', cust_nbr='{1}', " +
        @"cust_Name='{2}', contr_nbr='{3}', " +
        @"container_nbr='{4}' " +
        @" WHERE TICKET_NBR='{5}' " +
        @"       And Location='{6}' ";

        /// <summary>
        /// Gets/sets YardFilteredUpdateShipmentPictures
        /// </summary>
        public const string YardFilteredUpdateShipmentPictures = 
        @" UPDATE shipments_data " +
        @" SET booking_nbr='{0}', cust_nbr='{1}', " +
        @"cust_Name='{2}', contr_nbr='{3}', " +
        @"container_nbr='{4}' " +
        @" WHERE TICKET_NBR='{5}' " +
        @"       And Location='{6}' " +
        @"       AND yardId = '{7}' ";


        /// <summary>
        /// Gets/sets CamerasSql
        /// </summary>
        public const string CamerasSql = 
        @" SELECT *" +
        @" FROM cameras ";

        /// <summary>
        /// Gets/sets YardFilteredCamerasSql
        /// </summary>
        public const string YardFilteredCamerasSql = 
        @" SELECT *" +
        @" FROM cameras" +
        @" WHERE yardId = '{0}' ";

        /// <summary>
        /// Gets/sets CameraGroupsSql
        /// </summary>
        public const string CameraGroupsSql = "SELECT *"+
        @" FROM camgroups ";

        /// <summary>
        /// Gets/sets YardFilteredCameraGroupsSql
        /// </summary>
        public const string YardFilteredCameraGroupsSql = "SELECT *" +
        @" FROM camgroups" +
        @" WHERE yardId = '{0}' ";

        #endregion


    }
}
