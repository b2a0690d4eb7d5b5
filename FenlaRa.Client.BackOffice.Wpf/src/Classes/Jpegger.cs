/*
 * Connects back-office screens to the Jpegger image archive in three ways. Some calls go through
 * the business service with Helper.Call: camera capture and scan, the camera list and references.
 * Others are text commands built from JpeggerInformation or name/value pairs, sent through
 * JpeggerController, with replies read by JpeggerResponseParser: capture, signature, map, export,
 * copy, fetch and EZ Cash. The viewer methods open MultiViewer with ticket, tag, shipment or
 * customer numbers. The only shared state is the static last capture reply, which both camera
 * capture methods overwrite.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// The client's side of the Jpegger image archive: camera captures and look-ups go through
    /// the business service, file captures, EZ Cash and archive updates are sent to the Jpegger
    /// server itself, and pictures are shown in the Jpegger viewer.
    /// </summary>
    public static class Jpegger
    {
        /// <summary>
        /// The reply of the last camera capture.
        /// </summary>
        public static JpeggerCameraCaptureResponse JpeggerCameraCaptureResponse { get; private set; }

        #region Captures through the business service

        /// <summary>
        /// Has the service capture the camera (or the file named in the capture data) into Jpegger.
        /// A capture marked as not a payment is not tied to a receipt; a capture that is not
        /// automatic is stored as manual.
        /// </summary>
        public static bool JpeggerCamera(JpeggerCameraCaptureInformation captureInfo, bool isPayment = true, bool isAutomatic = true)
        {
            // This changes the caller's captureInfo object, so the caller sees the zero receipt
            // number and the manual flag afterwards.
            if (!isPayment) captureInfo.ReceiptNumber = 0;
            if (!isAutomatic) captureInfo.IsManual = 1;
            var request = new JpeggerCameraCaptureRequest { CaptureData = captureInfo, YardId = YardOptions.YardId };
            // Overwrites the static reply on every call, so it always holds whichever capture or
            // scan ran last.
            JpeggerCameraCaptureResponse = Helper.Call<JpeggerCameraCaptureResponse>(service => service.JpeggerCameraCapture(request));
            // Failures are logged here only; JpeggerCameraScan returns failure without logging.
            if (!JpeggerCameraCaptureResponse.Success) LoggingMediator.Log(JpeggerCameraCaptureResponse.FailureInformation);
            return JpeggerCameraCaptureResponse.Success;
        }

        /// <summary>
        /// Uses the same service call with IsScan set. It skips the receipt and manual adjustments
        /// of JpeggerCamera and does not log failures.
        /// </summary>
        public static bool JpeggerCameraScan(JpeggerCameraCaptureInformation captureInfo)
        {
            var request = new JpeggerCameraCaptureRequest { CaptureData = captureInfo, YardId = YardOptions.YardId, IsScan = true };
            JpeggerCameraCaptureResponse = Helper.Call<JpeggerCameraCaptureResponse>(service => service.JpeggerCameraCapture(request));
            return JpeggerCameraCaptureResponse.Success;
        }

        /// <summary>
        /// This and the next two methods pass the caller's request to the service unchanged and
        /// return its reply as is.
        /// </summary>
        public static GetJpeggerCameraListResponse GetJpeggerCameraList(GetJpeggerCameraListRequest request)
        {
            return Helper.Call<GetJpeggerCameraListResponse>(service => service.GetJpeggerCameraList(request));
        }

        public static GetJpeggerReferenceResponse GetJpeggerReference(GetJpeggerReferenceRequest request)
        {
            return Helper.Call<GetJpeggerReferenceResponse>(service => service.GetJpeggerReference(request));
        }

        public static GetJpeggerReferenceImageResponse GetJpeggerReferenceImage(GetJpeggerReferenceImageRequest request)
        {
            return Helper.Call<GetJpeggerReferenceImageResponse>(service => service.GetJpeggerReferenceImage(request));
        }

        /// <summary>
        /// Stores the customer's identification image in Jpegger under the ticket fields given.
        /// Unless skipCheck is set, a customer without an identification image counts as done.
        /// </summary>
        public static bool SaveIdToJPegger(JpeggerInformation information, Guid customerId, string customerNumber, bool skipCheck = false)
        {
            var idImage = Helper.GetCustomerIdImage(customerId);
            // No image returns !skipCheck. With skipCheck false the result is true, so the
            // customer counts as done; with skipCheck true it is false, so the caller learns
            // nothing was stored.
            if (idImage == null || idImage.Image == null || idImage.Image.Length == 0) return !skipCheck;
            // The name holds the customer number and the local time to the second. A second save
            // for the same customer in the same second gets the same name, and WriteAllBytes
            // overwrites that file.
            var fileName = System.IO.Path.Combine(ComputerSettings.FormPdfDirectory, string.Format("Id_{0}_{1:yyyyMMdd_HHmmss}.jpg", customerNumber, DateTime.Now));
            System.IO.File.WriteAllBytes(fileName, idImage.Image);
            // A table the caller already set is kept. The caller's information object is changed
            // in place.
            information.Table = string.IsNullOrEmpty(information.Table) ? "Images" : information.Table;
            information.File_Name = fileName;
            return SingleFileCapture(information);
        }

        #endregion

        #region Commands to the Jpegger server

        /// <summary>
        /// True only when the reply is non-empty and at least one parsed row has Success set. Every
        /// command's reply is parsed as EzCashResponse, but only its Success flag is read here.
        /// </summary>
        private static bool Send(string call, JpeggerInformation information)
        {
            var reply = new JpeggerController().Get(call, information, false);
            return !string.IsNullOrEmpty(reply) && new JpeggerResponseParser().Parse<EzCashResponse>(reply).Any(r => r.Success);
        }

        /// <summary>
        /// Sends "CALL name=&lt;value&gt; ...!" with the given name and value pairs that have a value.
        /// </summary>
        private static bool SendFields(string call, params string[] namesAndValues)
        {
            // Reads the array as pairs: name at even index, value at odd index. Pairs with an
            // empty value are left out, and a trailing name without a value is dropped by the
            // integer division. For example ("a","1","b",null,"c","3") gives "a=<1> c=<3> ".
            var fields = string.Concat(Enumerable.Range(0, namesAndValues.Length / 2)
                .Where(i => !string.IsNullOrEmpty(namesAndValues[2 * i + 1]))
                .Select(i => string.Format("{0}=<{1}> ", namesAndValues[2 * i], namesAndValues[2 * i + 1])));
            // The call name and field string fill JPEGGER_CALL, and the finished line goes to the
            // controller as a pre-built command.
            var reply = new JpeggerController().ExecutePreBuiltCommand(string.Format(JpeggerConstants.JPEGGER_CALL, call, fields));
            return new JpeggerResponseParser().Parse<EzCashResponse>(reply).Any(r => r.Success);
        }

        private static EzCashResponse EzCashCall(string call, string receiptNumber, decimal amount, DateTime date)
        {
            // The amount always has two decimals with a dot, so 12.5 becomes "12.50". The paid
            // date travels in the Event_Code field as yyyy-MM-dd HH:mm:ss. Invariant culture keeps
            // both independent of the machine's regional settings.
            var information = new JpeggerInformation
            {
                Receipt_Nbr = receiptNumber,
                Amount = amount.ToString("0.00", CultureInfo.InvariantCulture),
                Event_Code = date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                Location = YardOptions.JpeggerLocationCode
            };
            var reply = new JpeggerController().Get(call, information, false);
            // Only the first parsed row is used. When none parse, the caller gets a failed
            // response with a message instead of null.
            return new JpeggerResponseParser().Parse<EzCashResponse>(reply).FirstOrDefault()
                   ?? new EzCashResponse { Success = false, FailureString = "No reply from Jpegger." };
        }

        /// <summary>
        /// Stores the file named in the information in the Jpegger table given.
        /// </summary>
        public static bool SingleFileCapture(JpeggerInformation information)
        {
            return Send("CAPTURE", information);
        }

        /// <summary>
        /// Captures the signature pad into Jpegger for the ticket and, when there is one, the
        /// receipt.
        /// </summary>
        public static bool SignatureCapture(long ticketNumber, string disclaimer, long receiptNumber = -1)
        {
            // The default receipt number -1 leaves Receipt_Nbr null, so the capture is tied to the
            // ticket alone. The disclaimer text is carried in the Cust_Name field.
            return Send("SIGNATURE", new JpeggerInformation
            {
                Table = "Images",
                Camera_Name = ComputerSettings.SignatureCamera,
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = "SIGNATURE",
                Ticket_Nbr = ticketNumber.ToString(CultureInfo.InvariantCulture),
                Receipt_Nbr = receiptNumber == -1 ? null : receiptNumber.ToString(CultureInfo.InvariantCulture),
                Cust_Name = disclaimer
            });
        }

        /// <summary>
        /// Ties the receipt's pictures to the ticket.
        /// </summary>
        public static bool JpeggerMapper(long receiptNumber, string ticketNumber)
        {
            return Send("MAP", new JpeggerInformation
            {
                Location = YardOptions.JpeggerLocationCode,
                Receipt_Nbr = receiptNumber.ToString(CultureInfo.InvariantCulture),
                Ticket_Nbr = ticketNumber
            });
        }

        /// <summary>
        /// Sends one MAP for every receipt and ticket pair, so 2 receipts and 3 tickets give 6
        /// commands. Individual results are ignored. The tickets are copied to a list so the source
        /// is enumerated only once.
        /// </summary>
        public static void JpeggerMapperMultiple(IEnumerable<long> receiptNumbers, IEnumerable<long> ticketNumbers)
        {
            var tickets = ticketNumbers.ToList();
            foreach (var receiptNumber in receiptNumbers)
                foreach (var ticketNumber in tickets)
                    JpeggerMapper(receiptNumber, ticketNumber.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Has Jpegger export the tickets' pictures, with an export.csv index, to the thumbnail
        /// folder.
        /// </summary>
        public static bool JpeggerExportSignature(List<string> ticketNumbers, Guid yardId)
        {
            // Send is evaluated before "&& exported", so every ticket is exported even after an
            // earlier failure. The result is true only if all succeed, and true for an empty list.
            return ticketNumbers.Aggregate(true, (exported, ticketNumber) => Send("EXPORT", new JpeggerInformation
            {
                Table = "Images",
                Ticket_Nbr = ticketNumber,
                Location = YardOptions.JpeggerLocationCode,
                File_Name = YardOptions.JpeggerThumbnailImagesPath
            }) && exported);
        }

        public static bool CopyJpeggerImage(JpeggerCopyRequest request)
        {
            var destination = request.DestinationTableInfo;
            // The destination fields become lower-case command fields; any with an empty value are
            // omitted by SendFields.
            return SendFields("COPY", "source_table", request.SourceTable, "source_id", request.SourceId,
                "table", destination.SpecifyJpeggerTable, "location", destination.Location, "event_code", destination.EventCode,
                "ticket_nbr", destination.TicketNumber, "cust_name", destination.CustomerName, "yardid", destination.YardId.ToString());
        }

        public static bool GoFetch(GoFetchRequest request)
        {
            // The shipment number goes in ticket_nbr. Void is always "1" or "0", so it is always
            // sent, while empty text fields are dropped.
            return SendFields("GOFETCH", "fetch_id", request.FetchId, "location", request.Location,
                "ticket_nbr", request.ShipmentNumber.ToString(CultureInfo.InvariantCulture), "container_nbr", request.ContainerNumber,
                "contr_nbr", request.ContractNumber.ToString(CultureInfo.InvariantCulture), "cust_name", request.CustomerName,
                "cust_nbr", request.CustomerNumber, "booking_nbr", request.BookingNumber, "void", request.IsVoid ? "1" : "0");
        }

        /// <summary>
        /// The names of the Jpegger fetch stations.
        /// </summary>
        public static GetFetchListResponse GetFetchList()
        {
            try
            {
                // Sends FETCHLIST with an empty field set. Each parsed row's Camera_Name is taken
                // as a station name, and empty names are dropped.
                var reply = new JpeggerController().Get("FETCHLIST", new JpeggerInformation());
                var names = new JpeggerResponseParser().Parse<JpeggerInformation>(reply).Select(r => r.Camera_Name).Where(n => !string.IsNullOrEmpty(n)).ToList();
                return new GetFetchListResponse { Success = true, Names = names };
            }
            catch (Exception exception)
            {
                // Any exception, from the connection or from parsing, becomes a failed response
                // carrying the exception message instead of being thrown.
                return new GetFetchListResponse { Success = false, FailureInformation = exception.Message };
            }
        }

        /// <summary>
        /// The raw HTTP request Jpegger uses to read the camera's live picture.
        /// </summary>
        public static string GetCameraGetRequest(string cameraName)
        {
            return new JpeggerController().GetLineFeed("CAMERAREQUEST", new JpeggerInformation { Camera_Name = cameraName }, false);
        }

        /// <summary>
        /// Hides the shipment's earlier document pictures in Jpegger.
        /// </summary>
        public static void HideJpeggerPdfs(JpeggerInformation information)
        {
            var eventCodes = "'PDF','DOCUMENT'";
            // When Jpegger keeps a yard id, the yard-filtered template also receives the current
            // yard; otherwise the plain template gets the ticket, location and the quoted
            // event-code list.
            var sql = JpeggerSettings.Instance.GetIsYardIdUsed()
                ? string.Format(JpeggerConstants.YardFilteredHideShipments, information.Ticket_Nbr, information.Location, eventCodes, YardOptions.YardId)
                : string.Format(JpeggerConstants.HideShipments, information.Ticket_Nbr, information.Location, eventCodes);
            // The SQL travels in the Sql field of a FETCH call, and the reply is not read.
            new JpeggerController().Get("FETCH", new JpeggerInformation { Sql = sql }, false);
        }

        public static BaseResponse JpeggerUpdateShipmentPictures(JpeggerUpdateShipmentPicturesRequest request)
        {
            var sql = JpeggerSettings.Instance.GetIsYardIdUsed()
                ? string.Format(JpeggerConstants.YardFilteredUpdateShipmentPictures, request.BookingNumber, request.CustomerNumber, request.CustomerName,
                    request.ContractNumber, request.ContainerNumber, request.TicketNumber, request.Location, YardOptions.YardId)
                : string.Format(JpeggerConstants.UpdateShipmentPictures, request.BookingNumber, request.CustomerNumber, request.CustomerName,
                    request.ContractNumber, request.ContainerNumber, request.TicketNumber, request.Location);
            try
            {
                // Connects to the address in the request rather than the yard's configured
                // Jpegger. GetString closes the client after the exchange.
                var client = new TcpClient(request.IpAddress, request.IpPort);
                new JpeggerProcessor().GetString(client, JpeggerCommands.GetCommand("FETCH", new JpeggerInformation { Sql = sql }, false));
                // Success means the command was sent and a reply read; the reply's content is not
                // checked. Connection or read errors are logged and returned as a failure.
                return new BaseResponse { Success = true };
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception);
                return new BaseResponse { Success = false, FailureInformation = exception.Message };
            }
        }

        /// <summary>
        /// Tries the internal address first and then the external one.
        /// </summary>
        public static TestJpeggerConnectionResponse TestJpeggerConnection(TestJpeggerConnectionRequest request)
        {
            // An internal success returns at once with IsExternal false.
            if (CanConnect(request.InternalIpAddress, request.InternalIpPort))
                return new TestJpeggerConnectionResponse { Success = true, IpAddress = request.InternalIpAddress, IpPort = request.InternalIpPort };
            // IsExternal is true only when an external address is given. For example, if internal
            // fails and external is empty, the result has IsExternal false, Success false and the
            // failure message.
            var response = new TestJpeggerConnectionResponse { IsExternal = !string.IsNullOrEmpty(request.ExternalIpAddress), IpAddress = request.ExternalIpAddress, IpPort = request.ExternalIpPort };
            response.Success = response.IsExternal && CanConnect(request.ExternalIpAddress, request.ExternalIpPort);
            if (!response.Success) response.FailureInformation = "Unable to connect to Jpegger.";
            return response;
        }

        private static bool CanConnect(string ipAddress, int ipPort)
        {
            // An empty address counts as unreachable without trying a connection.
            if (string.IsNullOrEmpty(ipAddress)) return false;
            try
            {
                using (var client = new TcpClient())
                    return client.ConnectAsync(ipAddress, ipPort).Wait(3000) && client.Connected;
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception);
                return false;
            }
        }

        public static EzCashResponse EzCash(long receiptNumber, decimal amount, DateTime paidDate)
        {
            // All three EZ Cash calls send the same fields and differ only in the call name. This
            // one takes the receipt as a number; the inquiry and void take it as text.
            return EzCashCall("EZCASH", receiptNumber.ToString(CultureInfo.InvariantCulture), amount, paidDate);
        }

        public static EzCashResponse EzCashInquire(string receiptNumber, decimal amount, DateTime paidDate)
        {
            return EzCashCall("EZCASHINQUIRE", receiptNumber, amount, paidDate);
        }

        public static EzCashResponse EzCashVoid(string receiptNumber, decimal amount, DateTime paidDate)
        {
            return EzCashCall("EZCASHVOID", receiptNumber, amount, paidDate);
        }

        #endregion

        #region Jpegger viewer

        public static bool ViewPictureByTicketNumber(long ticketNumber, Guid yardId)
        {
            // Only the ticket view uses the prefixed query and passes an extra empty string to
            // MultiViewer.
            return MultiViewer.Open(yardId, MultiViewerConstants.Get_images_by_ticket_nbr_with_prefix, ticketNumber, string.Empty);
        }

        public static bool ViewPictureByTagNumber(long tagNumber, Guid yardId)
        {
            return MultiViewer.Open(yardId, MultiViewerConstants.Get_invtags_by_ticket_nbr, tagNumber);
        }

        public static bool ViewPictureByShipmentNumber(long shipmentNumber, Guid yardId)
        {
            return MultiViewer.Open(yardId, MultiViewerConstants.Get_shipments_by_ticket_nbr, shipmentNumber);
        }

        public static bool ViewPictureByCustomerNumber(string customerNumber)
        {
            return MultiViewer.Open(YardOptions.YardId, MultiViewerConstants.Get_cust_certs_by_cust_nbr, customerNumber);
        }

        /// <summary>
        /// Shows the pictures of all the tickets at once.
        /// </summary>
        public static bool ViewPicturesByTicketId(List<Guid> ticketIds)
        {
            // Each id costs one GetTicketHead service call. Ids whose call fails or has no head
            // are dropped silently. The Select runs lazily inside string.Join, giving a list such
            // as "101,205", or an empty string when none resolve.
            var numbers = ticketIds.Select(id =>
            {
                var request = new GetTicketHeadRequest { Id = id };
                var response = Helper.Call<GetTicketHeadResponse>(service => service.GetTicketHead(request));
                return response.Success && response.TicketInfo != null ? response.TicketInfo.TicketNumber.ToString(CultureInfo.InvariantCulture) : null;
            }).Where(n => n != null);
            return MultiViewer.Open(YardOptions.YardId, MultiViewerConstants.Get_images_by_ticket_nbr_suspect, string.Join(",", numbers));
        }

        public static bool ViewPicturesByPackId(List<Guid> packIds)
        {
            var numbers = packIds.Select(id =>
            {
                // Each pack is fetched separately with session validation skipped. Its tag number,
                // not its id, goes to the viewer.
                var request = new GetPackRequest { PackId = id, SkipSessionValidation = true };
                var response = Helper.Call<GetPackResponse>(service => service.GetPack(request));
                return response.Success && response.Pack != null ? response.Pack.TagNumber.ToString(CultureInfo.InvariantCulture) : null;
            }).Where(n => n != null);
            return MultiViewer.Open(YardOptions.YardId, MultiViewerConstants.Get_invtags_by_ticket_nbr_suspect, string.Join(",", numbers));
        }

        public static bool ViewPicturesByShipmentId(List<Guid> shipmentIds)
        {
            var request = new GetShipmentsByIdListRequest { ShipmentIdList = shipmentIds };
            // All shipments are fetched in one call. On failure an error box is shown and the
            // viewer is not opened.
            var response = Helper.Call<GetShipmentsByIdListResponse>(service => service.GetShipmentsByIdList(request));
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return false;
            }
            var numbers = response.ShipmentHeadInformationList.Select(s => s.ShipmentNumber.ToString(CultureInfo.InvariantCulture));
            return MultiViewer.Open(YardOptions.YardId, MultiViewerConstants.Get_shipments_by_ticket_nbr_suspect, string.Join(",", numbers));
        }

        #endregion
    }
}
