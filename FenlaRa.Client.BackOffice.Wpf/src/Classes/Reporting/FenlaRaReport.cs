/*
 * Supplies static helper functions that Telerik report expressions call to get file paths,
 * settings values and card data, plus a SumDistinct aggregate. The image helpers fetch bytes from
 * the Jpegger store or the back office service, write them into the temp folder through
 * SaveImageToTemp, and return the file path. When there is no data or an error occurs, most of
 * them return blank.jpg from the application base folder instead. The multi-viewer helpers write a
 * small VBScript that runs the viewer command and return a file URL to it. Every file name built
 * from caller text passes through GetPathInFolder, which refuses names that resolve outside the
 * target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Telerik.Reporting.Expressions;

// ReSharper disable once CheckNamespace
namespace FenlaRa.Client.BackOffice.Wpf.Classes.Reporting
{
    public class FenlaRaReport : Telerik.Reporting.Report
    {
        private const string _BlankJpg = "blank.jpg";
        #region Delegate Methods
        
        /// <summary>
        /// Returns a file URL to a script that opens the viewer on the images table for this
        /// ticket. A yardId that is not a GUID falls back to the current yard.
        /// </summary>
        [Function]
        public static string OpenMultiViewerWithTicketNumber(string ticketNumber, string yardId)
        {
            var id = Guid.Empty;
            if (!Guid.TryParse(yardId, out id))
            {
                id = YardOptions.YardId;
            }
            // The format has two placeholders, an empty prefix then the ticket number, as in the
            // other viewer methods.
            var command = MultiViewer.OpenString(id, "Table=images Field=ticket_nbr Value={0}{1}",
                new object[] {"", ticketNumber});
            return GetBathFilePath(ticketNumber, command);
        }

        public static string OpenMultiViewerWithShipmentNumber(string ticketNumber, string yardId)
        {
            var id = Guid.Empty;
            if (!Guid.TryParse(yardId, out id))
            {
                id = YardOptions.YardId;
            }
            // Same as the images variant, but against the shipments table.
            var command = MultiViewer.OpenString(id, "Table=shipments Field=ticket_nbr Value={0}{1}", new object[] {"", ticketNumber});
            return GetBathFilePath(ticketNumber, command);
        }

        public static string OpenMultiViewerWithTagNumber(string ticketNumber, string yardId)
        {
            var id = Guid.Empty;
            if (!Guid.TryParse(yardId, out id))
            {
                id = YardOptions.YardId;
            }
            // Same pattern, against the invtags table.
            var command = MultiViewer.OpenString(id, "Table=invtags Field=ticket_nbr Value={0}{1}",
                new object[] {"", ticketNumber});
            return GetBathFilePath(ticketNumber, command);
        }

        private static string GetBathFilePath(string ticketNumber, string command)
        {
            var value = string.Empty;
            try
            {
                var tempPath = string.Format(@"{0}FenlaRaScripts", Path.GetTempPath());
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                var fullTempPath = GetPathInFolder(tempPath, string.Format("{0}.vbs", ticketNumber));
                if (File.Exists(fullTempPath))
                {
                    File.Delete(fullTempPath);
                }
                if (!File.Exists(fullTempPath))
                {
                    using (var sw = new StreamWriter(fullTempPath, true))
                    {
                        sw.WriteLine(@"Set WshShell = WScript.CreateObject(""WScript.Shell"")");
                        sw.WriteLine("Dim exeName");
                        // The command text is inserted as the VBScript expression assigned to
                        // exeName, so it must already be a valid VBScript expression.
                        sw.WriteLine(string.Format("exeName = {0}", command));
                        // The argument 1 shows the launched window normally, and false makes the
                        // script return without waiting for that program to exit.
                        sw.WriteLine(@"statusCode = WshShell.Run (exeName, 1, false)");
                        sw.Close();
                    }
                    value = string.Format("file:///{0}", fullTempPath);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return value;
        }

        public static bool IsMultiValueSelected(string value, Array selectedValues)
        {
            // True when value is an element of selectedValues. For example, "B" in {"A","B"} gives
            // index 1, which is above -1.
            return Array.IndexOf(selectedValues, value) > -1;
        }

        /// <summary>
        /// Picks the newest blob row for the key whose event_code contains eventCode, saves its
        /// image to the temp folder and returns the path. The yard filter is added only when the
        /// yard-id setting is on, and an empty yardId means the current yard. The location filter
        /// is added only when a location code is set. No rows, an empty image or any exception
        /// yield the blank image path.
        /// </summary>
        [Function]
        public static string GetMostRecentImageByTableEventCode(string jpeggerTable, string keyField, string keyValue, string eventCode, string yardId)
        {
            try
            {
                var query = new StringBuilder();
                query.Append(string.Format("select top 1 blob_id from {0} where {1} = '{2}' and event_code like '%{3}%' ",jpeggerTable, keyField, EscapeSqlValue(keyValue), EscapeSqlValue(eventCode)));
                if (JpeggerSettings.Instance.GetIsYardIdUsed())
                {
                    query.Append(string.Format("and yardid = '{0}' ", EscapeSqlValue(yardId == string.Empty? YardOptions.YardId.ToString() : yardId)));
                }
                if (YardOptions.JpeggerLocationCode.Trim() != string.Empty)
                {
                    query.Append(string.Format("and location = '{0}' ", EscapeSqlValue(YardOptions.JpeggerLocationCode.Trim())));
                }
                // Descending sys_date_time combined with top 1 selects the most recent matching
                // image.
                query.Append("order by sys_date_time desc");
                var controller = new JpeggerController();
                var dataResult = controller.Get<JpeggerBlobDataModel>(query.ToString());
                if (!dataResult.Any())
                {
                    var path = AppDomain.CurrentDomain.BaseDirectory;
                    return string.Format("{0}{1}", path, _BlankJpg);
                }
                var blobId = dataResult.First().Blob_Id;
                var imageBytes = controller.GetImage(blobId, false);
                if (imageBytes.Length == 0)
                {
                    var path = AppDomain.CurrentDomain.BaseDirectory;
                    return string.Format("{0}{1}", path, _BlankJpg);
                }
                return SaveImageToTemp(imageBytes, blobId);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex.Message, LogEventType.Information);
                var path = AppDomain.CurrentDomain.BaseDirectory;
                return string.Format("{0}{1}", path, _BlankJpg);
            }
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside its SQL literal; for example,
            // O'Neil becomes O''Neil. Null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Has no error handling, so any exception from the lookup or the save reaches the report.
        /// </summary>
        [Function]
        public static string GetJpeggerImageByTableGuid(string jpeggerTable, string idValue)
        {
            var databaseInformation = new JpeggerDatabaseInformation { DbTable = jpeggerTable };
            var response = Jpegger.GetJpeggerReferenceImage(new GetJpeggerReferenceImageRequest{ JpeggerTableId = idValue, JpeggerDatabase = databaseInformation});
            return SaveImageToTemp(response.Image, idValue);
        }

        /// <summary>
        /// As above, any exception from the fetch or the save reaches the caller.
        /// </summary>
        [Function]
        public static string GetImageByBlobId(string blobId)
        {
            var controller = new JpeggerController();
            return SaveImageToTemp(controller.GetImage(blobId, true), blobId);
        }

        [Function]
        public static string GetLicenseImage(string customerId)
        {
            try
            {
                // When customerId is not a GUID, TryParse sets custGuid to Guid.Empty, so the
                // initial NewGuid value is never used.
                var custGuid = Guid.NewGuid();
                Guid.TryParse(customerId, out custGuid);
                var result = GetIdentificationFullImage(new GetIdentificationFullImageRequest {CustomerId = custGuid});
                if (result.Success)
                {
                    // The image file is named after customerId, not after the parsed GUID.
                    return SaveImageToTemp(result.ImageInformation.Image, customerId);
                }
                var path = AppDomain.CurrentDomain.BaseDirectory;
                return string.Format("{0}{1}", path, _BlankJpg);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex.Message, LogEventType.Information);
                var path = AppDomain.CurrentDomain.BaseDirectory;
                return string.Format("{0}{1}", path, _BlankJpg);
            }
        }

        [Function]
        public static string GetCurrentYardLogo()
        {
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory;
                var blankPath = string.Format("{0}{1}", path, _BlankJpg);
                // The logo file is named after the yard name. A name that cannot form a file
                // inside the temp folder throws, which ends in the blank path.
                return YardOptions.UseLogoOnReports ? SaveImageToTemp(YardOptions.LogoImage, YardOptions.YardName) : blankPath;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex.Message, LogEventType.Information);
                var path = AppDomain.CurrentDomain.BaseDirectory;
                return string.Format("{0}{1}", path, _BlankJpg);
            }
        }

        private static GetIdentificationFullImageResponse GetIdentificationFullImage(GetIdentificationFullImageRequest request)
        {
            // A null or wrongly typed response is replaced by PopulateNullResponse, so callers can
            // read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFullImage(request)) as GetIdentificationFullImageResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetIdentificationFullImageResponse>();
            }
            return response;
        }

        private static string SaveImageToTemp(byte[] imageBytes, string blobId)
        {
            // FileMode.Create overwrites an earlier file for the same id, so repeated calls reuse
            // one temp file per id.
            var filename = GetPathInFolder(Path.GetTempPath(), string.Format("{0}.jpg", blobId));
            using (var fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                fs.Write(imageBytes, 0, imageBytes.Length);
                return filename;
            }
        }

        private static string GetPathInFolder(string folder, string fileName)
        {
            // The trailing separator makes the prefix check exact. With a base of C:\Temp\, a
            // result under C:\Temp2\ does not pass, and a name like ..\x.jpg resolves outside the
            // folder and throws.
            var baseFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name must stay inside the temporary folder.", "fileName");
            }
            return fullPath;
        }

        [Function]
        public static string YardOptionsGet(string propertyName)
        {
            var value = string.Empty;
            // Finds a public property by name and reads it with a null target, as a static
            // property. An unknown name gives an empty string.
            var propInfo = typeof(YardOptions).GetProperty(propertyName);
            if (propInfo != null)
            {
                return propInfo.GetValue(null, null).ToString();
            }
            return value;
        }

        [Function]
        public static string ComputerSettingsGet(string propertyName)
        {
            var value = string.Empty;
            // Same lookup, against ComputerSettings.
            var propInfo = typeof(ComputerSettings).GetProperty(propertyName);
            if (propInfo != null)
            {
                return propInfo.GetValue(null, null).ToString();
            }
            return value;
        }
        
        /// <summary>
        /// Caches inquiry responses by receipt number for the life of the process. Entries are
        /// never removed, and an unsuccessful response is cached too.
        /// </summary>
        static Dictionary<string, EzCashResponse> EzcashDictionary = new Dictionary<string, EzCashResponse>();

        /// <summary>
        /// Returns one field of the EZ cash inquiry for a receipt, chosen case-insensitively by
        /// dataRequest: barcode, cardstatus, initialamount or availableamount. Only the first call
        /// per receipt queries the service; later calls reuse the cached response regardless of
        /// amount or date. An unknown field or an unsuccessful response gives "0", and an exception
        /// gives an empty string.
        /// </summary>
        [Function]
        public static string EzcashInquire(string receiptNumber, double dblAmount, string date, string dataRequest)
        {
            try
            {
                var amount = Convert.ToDecimal(dblAmount);
                var strReturn = "0";
                var ezCashResponse = new EzCashResponse();

                // For a missing key, FirstOrDefault yields a default pair whose Value is null,
                // which triggers the query below.
                var response = EzcashDictionary.FirstOrDefault(x => x.Key == receiptNumber);

                ezCashResponse = response.Value;

                if (ezCashResponse == null)
                {
                    var dateTime = DateTime.Now;
                    // An unparseable date leaves dateTime as DateTime.MinValue, since TryParse
                    // overwrites it on failure.
                    DateTime.TryParse(date, out dateTime);
                    ezCashResponse = Jpegger.EzCashInquire(receiptNumber, amount, dateTime);
                    if (!EzcashDictionary.ContainsKey(receiptNumber))
                    {
                        EzcashDictionary.Add(receiptNumber, ezCashResponse);
                    }
                    
                }

                if (ezCashResponse.Success)
                {
                    switch (dataRequest.ToLower())
                    {
                        case "barcode":
                            strReturn = ezCashResponse.Barcode;
                            break;
                        case "cardstatus":
                            strReturn = ezCashResponse.CardStatus;
                            break;
                        case "initialamount":
                            strReturn = ezCashResponse.InitialAmount.ToString();
                            break;
                        case "availableamount":
                            strReturn = ezCashResponse.AvailableAmount.ToString();
                            break;
                    }
                }
                return strReturn;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex.ToString(), LogEventType.Information);
                return string.Empty;
            }
        }
        #endregion
    }

    /// <summary>
    /// Sums one value per distinct key: the first argument is the key and the second is the amount.
    /// Only the first amount seen for a key counts. For example, rows (A, 5), (A, 7) and (B, 3)
    /// give 8.
    /// </summary>
    [AggregateFunction(Name = "SumDistinct", Description = "")]
    public class SumDistinctAggregate : IAggregateFunction
    {
        public Dictionary<object, double> DistinctValues { get; set; }

        public void Init()
        {
            DistinctValues = new Dictionary<object, double>();
        }

        public void Accumulate(object[] values)
        {
            if (values[0] == null)
            {
                // Null keys are grouped under "Default", and the caller's array is changed in
                // place.
                values[0] = "Default";
            }
            if (!DistinctValues.ContainsKey(values[0]))
            {
                DistinctValues.Add(values[0], Convert.ToDouble(values[1]));
            }
        }

        public void Merge(IAggregateFunction aggregate)
        {
            // Keys already present keep this instance's amount, and the other aggregate's amount
            // for them is dropped.
            foreach (var aggre in ((SumDistinctAggregate)aggregate).DistinctValues)
            {
                Accumulate(new[] {aggre.Key, aggre.Value});
            }
        }

        public object GetValue()
        {
            return DistinctValues.Sum(v => v.Value);
        }
    }
}
