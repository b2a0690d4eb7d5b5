/*
 * Talks to a Jpegger server over TCP with a text command protocol. Each public method builds a
 * command with JpeggerCameraCommand and resolves the server through JpeggerCameraAddress, from the
 * request or from GeneralOptions. It then sends the command through JpeggerCameraExchange, which
 * returns the raw reply bytes or null when no connection was made. Text replies are read up to a
 * carriage return (13) and parsed by JpeggerCameraRows and JpeggerCameraField. Picture replies are
 * read up to the JPEG end marker FF D9 and cut out by JpeggerCameraImage. Each exchange opens its
 * own connection. Only SaveJpeggerReference writes to the database, and only
 * MobileJpeggerPictureUpload writes files.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region JpeggerCamera
        public GetJpeggerCameraListResponse GetJpeggerCameraList(GetJpeggerCameraListRequest request)
        {
            return Run(request, context =>
            {
                // The request's address and port are used as given, with no fallback to the
                // options, so a blank address or a zero port yields the connect failure.
                var reply = JpeggerCameraExchange(request.IpAddress, request.IpPort, "FETCH sql=<SELECT * FROM cameras> rows=<1000>!", new byte[] { 13 });
                if (reply == null) return new GetJpeggerCameraListResponse { FailureInformation = "Unable to connect to Jpegger." };
                // JpeggerCameraField returns an empty string for a missing field, so rows without
                // a camera_name are dropped here.
                var cameras = JpeggerCameraRows(Encoding.ASCII.GetString(reply)).Select(row => new JpeggerCameraDetailInformation
                {
                    CameraName = JpeggerCameraField(row, "camera_name"),
                    DeviceName = JpeggerCameraField(row, "device_name"),
                    IpAddress = JpeggerCameraField(row, "ip_address"),
                    Username = JpeggerCameraField(row, "username"),
                    Password = JpeggerCameraField(row, "password"),
                    CameraGroup = JpeggerCameraField(row, "camera_group")
                }).Where(c => c.CameraName.Length > 0).ToList();
                var response = new GetJpeggerCameraListResponse { Success = true };
                // CameraGroup is never null, so cameras without a group form one group keyed by
                // the empty string, which sorts first.
                response.Cameras = cameras.GroupBy(c => c.CameraGroup).OrderBy(g => g.Key)
                    .Select(g => new JpeggerCameraInformation { GroupName = g.Key, Cameras = g.OrderBy(c => c.CameraName).ToList() }).ToList();
                return response;
            });
        }

        public JpeggerCameraCaptureResponse JpeggerCameraCapture(JpeggerCameraCaptureRequest request)
        {
            return Run(request, context =>
            {
                var data = request.CaptureData;
                if (data == null) return new JpeggerCameraCaptureResponse { FailureInformation = "No capture was sent" };
                // A non-empty YardId on the request takes precedence over the capture's own yard
                // when choosing the server; the "yardid" field sent still uses the capture's
                // YardId.
                var address = JpeggerCameraAddress(context, data.IpAddress, data.IpPort, request.YardId != Guid.Empty ? request.YardId : data.YardId);
                // These are alternating name and value entries. JpeggerCameraCommand leaves out
                // any name whose value is empty, so a file name suppresses camera_name, and a zero
                // receipt, manual flag or tare sequence is not sent.
                var fields = new List<string>
                {
                    "table", string.IsNullOrEmpty(data.SpecifyJpeggerTable) ? "images" : data.SpecifyJpeggerTable,
                    "camera_name", data.HasFileName ? string.Empty : data.CameraName,
                    "file_name", data.HasFileName ? data.FileName : string.Empty,
                    "location", data.Location, "event_code", data.EventCode, "guid_id", data.GuidId,
                    "ticket_nbr", data.TicketNumber, "receipt_nbr", data.ReceiptNumber > 0 ? data.ReceiptNumber.ToString(CultureInfo.InvariantCulture) : string.Empty,
                    "booking_nbr", data.BookingNumber, "container_nbr", data.ContainerNumber,
                    "cust_name", data.CustomerName, "cust_first_name", data.CustomerFirstName, "cust_last_name", data.CustomerLastName, "cust_nbr", data.CustomerNumber,
                    "commodity_name", data.CommodityName, "weight", data.Weight, "amount", data.Amount,
                    "cert_nbr", data.CertificationNumber, "cert_date", data.CertificationDate, "cert_description", data.CertificateDescription,
                    "man", data.IsManual != 0 ? data.IsManual.ToString(CultureInfo.InvariantCulture) : string.Empty,
                    "tare_seq_nbr", data.TareSequenceNumber != 0 ? data.TareSequenceNumber.ToString(CultureInfo.InvariantCulture) : string.Empty,
                    "yardid", data.YardId != Guid.Empty ? data.YardId.ToString() : string.Empty
                };
                var reply = JpeggerCameraExchange(address.Item1, address.Item2, JpeggerCameraCommand(request.IsScan ? "SCAN" : "CAPTURE", fields.ToArray()), new byte[] { 13 });
                if (reply == null) return new JpeggerCameraCaptureResponse { FailureInformation = "Unable to connect to Jpegger." };
                var text = Encoding.ASCII.GetString(reply);
                // Success is judged only by "SUCCESS" appearing anywhere in the reply, in any
                // case.
                if (text.IndexOf("SUCCESS", StringComparison.OrdinalIgnoreCase) < 0)
                    return new JpeggerCameraCaptureResponse { FailureInformation = "Jpegger did not capture: " + text.Trim() };
                var response = new JpeggerCameraCaptureResponse { Success = true };
                // The live picture is optional. If it fails, LiveCaptureCamera stays null and the
                // capture still reports success.
                if (!string.IsNullOrEmpty(data.LiveCaptureCamera))
                    response.LiveCaptureCamera = JpeggerCameraImage(JpeggerCameraExchange(address.Item1, address.Item2, JpeggerCameraCommand("CAMERAREQUEST", "camera_name", data.LiveCaptureCamera), new byte[] { 0xFF, 0xD9 }));
                return response;
            });
        }

        public MobileJpeggerPictureUploadResponse MobileJpeggerPictureUpload(MobileJpeggerPictureUploadRequest request)
        {
            return Run(request, context =>
            {
                if (string.IsNullOrWhiteSpace(request.ImageBatchDirectory)) return new MobileJpeggerPictureUploadResponse { FailureInformation = "No picture folder is set" };
                if (request.ImageBatch == null || !request.ImageBatch.Any()) return new MobileJpeggerPictureUploadResponse { FailureInformation = "No pictures were sent" };
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(request.ImageBatchDirectory);
                var prefix = request.IsSignature ? "Signature" : "Picture";
                // A single millisecond stamp covers the whole batch; the 1-based index tells the
                // files apart, as in Picture_<stamp>_1.jpg and Picture_<stamp>_2.jpg.
                var stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture);
                for (var index = 0; index < request.ImageBatch.Count; index++)
                    File.WriteAllBytes(Path.Combine(request.ImageBatchDirectory, string.Format("{0}_{1}_{2}.jpg", prefix, stamp, index + 1)), request.ImageBatch[index]);
                return new MobileJpeggerPictureUploadResponse { Success = true };
            });
        }

        public SaveJpeggerReferenceResponse SaveJpeggerReference(SaveJpeggerReferenceRequest request)
        {
            return Run(request, context =>
            {
                var data = request.CaptureData;
                if (data == null || data.ReferenceId == Guid.Empty || string.IsNullOrEmpty(request.JpeggerId))
                    return new SaveJpeggerReferenceResponse { FailureInformation = "No Jpegger reference was sent" };
                var address = JpeggerCameraAddress(context, data.IpAddress, data.IpPort, data.YardId);
                var table = string.IsNullOrEmpty(data.SpecifyJpeggerTable) ? "images" : data.SpecifyJpeggerTable;
                // Single quotes in the Jpegger id are doubled so the id stays inside its quoted
                // SQL literal.
                var sql = string.Format("UPDATE {0} SET guid_id = '{1}' WHERE id = '{2}'", table, data.ReferenceId, request.JpeggerId.Replace("'", "''"));
                // Only a failed connection is treated as an error; the reply's content is not
                // checked.
                if (JpeggerCameraExchange(address.Item1, address.Item2, JpeggerCameraCommand("FETCH", "sql", sql), new byte[] { 13 }) == null)
                    return new SaveJpeggerReferenceResponse { FailureInformation = "Unable to connect to Jpegger." };
                // A link row with just the reference id is added only if none exists yet, so
                // repeated saves do not duplicate it.
                if (!context.JpeggerImagesDataXLinks.Any(x => x.Id == data.ReferenceId))
                    context.JpeggerImagesDataXLinks.Add(new JpeggerImagesDataXLink { Id = data.ReferenceId });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveJpeggerReferenceResponse { Success = true };
            });
        }

        public GetJpeggerReferenceImageResponse GetJpeggerReferenceImage(GetJpeggerReferenceImageRequest request)
        {
            return Run(request, context =>
            {
                var database = request.JpeggerDatabase ?? new JpeggerDatabaseInformation();
                if (string.IsNullOrEmpty(request.JpeggerTableId) || string.IsNullOrEmpty(database.DbTable))
                    return new GetJpeggerReferenceImageResponse { FailureInformation = "No Jpegger picture was named" };
                // Port 0 makes JpeggerCameraAddress take the port from the options, and with an
                // empty yard the oldest options row is used; a given address is kept.
                var address = JpeggerCameraAddress(context, database.JpeggerIpAddress, 0, Guid.Empty);
                var sql = string.Format("SELECT jpeg_image FROM {0} WHERE id = '{1}'", database.DbTable, request.JpeggerTableId.Replace("'", "''"));
                // A null image covers both a failed connection and a reply without a complete
                // JPEG.
                var image = JpeggerCameraImage(JpeggerCameraExchange(address.Item1, address.Item2, JpeggerCameraCommand("FETCH", "sql", sql), new byte[] { 0xFF, 0xD9 }));
                if (image == null) return new GetJpeggerReferenceImageResponse { FailureInformation = "Jpegger picture not found" };
                return new GetJpeggerReferenceImageResponse { Image = image, Success = true };
            });
        }

        public GetJpeggerReferenceResponse GetJpeggerReference(GetJpeggerReferenceRequest request)
        {
            return Run(request, context =>
            {
                var database = request.JpeggerDatabase ?? new JpeggerDatabaseInformation();
                if (request.JpeggerReferenceId == Guid.Empty || string.IsNullOrEmpty(database.DbTable))
                    return new GetJpeggerReferenceResponse { FailureInformation = "No Jpegger reference was named" };
                var address = JpeggerCameraAddress(context, database.JpeggerIpAddress, 0, Guid.Empty);
                // TOP 1 with ORDER BY id DESC picks the highest id stored for the reference.
                var sql = string.Format("SELECT TOP 1 id FROM {0} WHERE guid_id = '{1}' ORDER BY id DESC", database.DbTable, request.JpeggerReferenceId);
                var reply = JpeggerCameraExchange(address.Item1, address.Item2, JpeggerCameraCommand("FETCH", "sql", sql), new byte[] { 13 });
                if (reply == null) return new GetJpeggerReferenceResponse { FailureInformation = "Unable to connect to Jpegger." };
                // This takes the first row with a non-empty id; when there is none, FirstOrDefault
                // gives null.
                var id = JpeggerCameraRows(Encoding.ASCII.GetString(reply)).Select(r => JpeggerCameraField(r, "id")).FirstOrDefault(i => i.Length > 0);
                if (id == null) return new GetJpeggerReferenceResponse { FailureInformation = "No Jpegger " + request.PictureType + " picture is stored for this reference" };
                return new GetJpeggerReferenceResponse { JpeggerTableId = id, Success = true };
            });
        }

        public GetIsJpeggerYardIdUsedResponse GetIsJpeggerYardIdUsed(GetIsJpeggerYardIdUsedRequest request)
        {
            return Run(request, context =>
            {
                // With no address and port given, the server always comes from the options.
                var address = JpeggerCameraAddress(context, null, 0, Guid.Empty);
                // The query asks whether the images table has a yardId column. JpeggerCameraRows
                // lowercases the field name, which is why "result" is read below.
                var sql = "SELECT CASE WHEN EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'images' AND COLUMN_NAME = 'yardId') THEN '1' ELSE '0' END AS Result";
                var reply = JpeggerCameraExchange(address.Item1, address.Item2, JpeggerCameraCommand("FETCH", "sql", sql), new byte[] { 13 });
                if (reply == null) return new GetIsJpeggerYardIdUsedResponse { FailureInformation = "Unable to connect to Jpegger." };
                var result = JpeggerCameraRows(Encoding.ASCII.GetString(reply)).Select(r => JpeggerCameraField(r, "result")).FirstOrDefault();
                // A missing row or any value other than "1" counts as false.
                return new GetIsJpeggerYardIdUsedResponse { Value = result == "1", Success = true };
            });
        }

        /// <summary>
        /// The Jpegger server to talk to: the address given, else the yard's (or, without a yard, the first set up) internal address of the general options.
        /// </summary>
        private static Tuple<string, int> JpeggerCameraAddress(FenlaRaEntities context, string ipAddress, int ipPort, Guid yardId)
        {
            // When both address and port are given, they are used directly, trimmed.
            if (!string.IsNullOrWhiteSpace(ipAddress) && ipPort > 0) return Tuple.Create(ipAddress.Trim(), ipPort);
            // Only options rows with a non-empty Jpegger address are considered.
            var options = context.GeneralOptions.Where(g => g.JpeggerInternalIpAddress != null && g.JpeggerInternalIpAddress != "");
            // The yard's own row is tried first. If there is no yard, or the yard has no row, the
            // row with the oldest LastModifiedDate is used.
            var option = (yardId != Guid.Empty ? options.FirstOrDefault(g => g.YardId == yardId) : null) ?? options.OrderBy(g => g.LastModifiedDate).FirstOrDefault();
            // With no options row, the inputs come back unchanged, and JpeggerCameraExchange then
            // refuses a blank address or a port of 0.
            if (option == null) return Tuple.Create(ipAddress, ipPort);
            // Address and port are filled independently: a given address keeps the options' port
            // when the port was 0, and a given port keeps the options' address when the address
            // was blank.
            return Tuple.Create(string.IsNullOrWhiteSpace(ipAddress) ? option.JpeggerInternalIpAddress.Trim() : ipAddress.Trim(), ipPort > 0 ? ipPort : option.JpeggerInternalIpPort);
        }

        /// <summary>
        /// Jpegger's command form: "CALL name=&lt;value&gt; ...!", the names with an empty value left out.
        /// </summary>
        private static string JpeggerCameraCommand(string call, params string[] namesAndValues)
        {
            var text = new StringBuilder(call).Append(' ');
            // Names and values are read in pairs; an odd final name is ignored. For example,
            // ("FETCH", "sql", "SELECT 1") gives "FETCH sql=<SELECT 1> !", with a space before the
            // "!".
            for (var index = 0; index + 1 < namesAndValues.Length; index += 2)
                if (!string.IsNullOrEmpty(namesAndValues[index + 1]))
                    text.AppendFormat("{0}=<{1}> ", namesAndValues[index], namesAndValues[index + 1]);
            return text.Append('!').ToString();
        }

        /// <summary>
        /// Sends one command to the Jpegger server and reads its reply up to the terminator (or until it closes or
        /// goes quiet); null when no connection could be made.
        /// </summary>
        private static byte[] JpeggerCameraExchange(string ipAddress, int ipPort, string command, byte[] terminator)
        {
            // Without an address or a positive port, no connection is attempted.
            if (string.IsNullOrWhiteSpace(ipAddress) || ipPort <= 0) return null;
            try
            {
                using (var client = new TcpClient())
                {
                    // Wait returns false after 3 seconds without a connection. A failed connect
                    // throws from Wait, and the outer catch then logs it and returns null.
                    if (!client.ConnectAsync(ipAddress, ipPort).Wait(3000) || !client.Connected) return null;
                    var stream = client.GetStream();
                    // Without a read timeout, a server that never sends the terminator would block
                    // Read indefinitely; a timeout surfaces as the IOException handled below.
                    stream.ReadTimeout = 3000;
                    var bytes = Encoding.ASCII.GetBytes(command);
                    stream.Write(bytes, 0, bytes.Length);
                    var reply = new List<byte>();
                    var buffer = new byte[8192];
                    try
                    {
                        int read;
                        // Read returns 0 when the server closes the connection, which also ends
                        // the reply.
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            reply.AddRange(buffer.Take(read));
                            // The tail of the whole accumulated reply is compared, so a terminator
                            // split across two reads is still found.
                            if (reply.Count >= terminator.Length && reply.Skip(reply.Count - terminator.Length).SequenceEqual(terminator)) break;
                        }
                    }
                    catch (IOException)
                    {
                        // The server went quiet: the reply is what came.
                    }
                    // The reply may be empty but is never null here, so callers treat an empty
                    // reply as connected.
                    return reply.ToArray();
                }
            }
            catch (Exception exception)
            {
                // Any other failure is logged and reported as null, which callers show as "Unable
                // to connect".
                LoggingMediator.Log(exception);
                return null;
            }
        }

        /// <summary>
        /// The reply's rows (one a line) as name/value pairs of its "name=&lt;value&gt;" fields.
        /// </summary>
        private static List<Dictionary<string, string>> JpeggerCameraRows(string reply)
        {
            // Each non-empty line becomes one row. For example, "camera_name=<Gate>
            // IP_Address=<x>" gives camera_name → Gate and ip_address → x. Names are lowercased,
            // the first of any duplicate name wins, values end at the first '>', and lines without
            // fields are dropped.
            return reply.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => Regex.Matches(line, @"(\w+)=<([^>]*)>").Cast<Match>()
                    .GroupBy(m => m.Groups[1].Value.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Groups[2].Value))
                .Where(row => row.Count > 0).ToList();
        }

        /// <summary>
        /// This never returns null: a missing field gives an empty string.
        /// </summary>
        private static string JpeggerCameraField(Dictionary<string, string> row, string name)
        {
            string value;
            return row.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>
        /// The JPEG picture (FFD8 to FFD9) in a reply, or null.
        /// </summary>
        private static byte[] JpeggerCameraImage(byte[] reply)
        {
            if (reply == null) return null;
            // Only the first FF D8 start marker is used; if no FF D9 follows it, the search stops
            // and null is returned.
            for (var start = 0; start + 1 < reply.Length; start++)
            {
                if (reply[start] != 0xFF || reply[start + 1] != 0xD8) continue;
                // The scan runs backward from the end, so the last FF D9 is taken, and the end
                // bound keeps it from overlapping the start marker. The result includes both
                // markers.
                for (var end = reply.Length - 1; end > start + 1; end--)
                    if (reply[end - 1] == 0xFF && reply[end] == 0xD9) return reply.Skip(start).Take(end - start + 1).ToArray();
                break;
            }
            return null;
        }
        #endregion
    }
}
