/*
 * Exports server-stored reports to PDF or image files (named .tif by default), queues reports for
 * printing, and points report data sources at a given connection. Each export fetches the report's
 * definition and type name by report id through ServiceHelper, adds a FILENAME parameter, and
 * hands both to SaveToFileViewModel. The callback wrappers then write the resulting path into the
 * caller's JpeggerInformation or JpegInfo object before invoking OnComplete. The PDF wrapper runs
 * on a background worker, while the image wrapper runs on the calling thread. Export failures are
 * returned as unsuccessful responses instead of being thrown.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Printing;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Data.Odbc;
using System.Configuration;
using Telerik.Reporting;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ReportHelper
    {
        /// <summary>
        /// Runs SaveReportAsPdf through AsyncWorker and handles the result in the completion
        /// callback. On failure nothing further happens: OnComplete is not called and the failure
        /// text is not surfaced. For JpegInfo the path is written only when Info.File_Name is still
        /// empty, whereas SaveReportAsJpgWithCallBack overwrites it.
        /// </summary>
        public static void SaveReportAsPdfWithCallBack<T>(SaveReportAsPdfRequest<T> request)
        {
            AsyncWorker.Execute(() => SaveReportAsPdf(request), response =>
            {
                if (response.Success)
                {
                    if (typeof(T) == typeof(JpeggerInformation))
                    {
                        var info = request.OnCompleteParameter as JpeggerInformation;
                        if (info != null)
                            info.File_Name = response.FullFilePath;
                    }
                    else if (typeof(T) == typeof(Models.Certificate.JpegInfo))
                    {
                        var info = request.OnCompleteParameter as Models.Certificate.JpegInfo;
                        if (info != null && string.IsNullOrEmpty(info.Info.File_Name))
                            info.Info.File_Name = response.FullFilePath;
                    }
                    if (request.OnComplete != null)
                        request.OnComplete(request.OnCompleteParameter);
                }
            });
        }

        /// <summary>
        /// Synchronous image export. A JpegInfo parameter's IsCard value is passed on to
        /// SaveReportAsJpg. On success the path is stored in the parameter object, OnComplete is
        /// called, and the path is returned. On failure null is returned and OnComplete is not
        /// called.
        /// </summary>
        public static string SaveReportAsJpgWithCallBack<T>(SaveReportAsPdfRequest<T> request)
        {
            string fileName = null;
            var isCardCert = false;
            if (typeof(T) == typeof(Models.Certificate.JpegInfo))
            {
                var info = request.OnCompleteParameter as Models.Certificate.JpegInfo;
                if (info != null)
                {
                    isCardCert = info.IsCard;
                }
            }
            var response = SaveReportAsJpg(request, isCardCert);
            if (response.Success)
            {
                if (typeof(T) == typeof(JpeggerInformation))
                {
                    var info = request.OnCompleteParameter as JpeggerInformation;
                    if (info != null)
                        info.File_Name = response.FullFilePath;
                }
                else if (typeof(T) == typeof(Models.Certificate.JpegInfo))
                {
                    var info = request.OnCompleteParameter as Models.Certificate.JpegInfo;
                    {
                        if (info != null && info.Info != null)
                            info.Info.File_Name = response.FullFilePath;
                    }
                }
                if (request.OnComplete != null)
                    request.OnComplete(request.OnCompleteParameter);

                fileName = response.FullFilePath;
            }
            return fileName;
        }

        #region Save As Helpers
        private static GetReportInfoResponse GetReportInfo(GetReportInfoRequest request)
        {
            // ServiceHelper.Call may return null or a response of another type. The 'as' cast then
            // yields null and PopulateNullResponse supplies a failed response, so this method does
            // not return null.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetReportInfo(request)) as GetReportInfoResponse ?? ServiceHelper.PopulateNullResponse<GetReportInfoResponse>();
        }
        public static SaveReportAsPdfResponse SaveReportAsPdf(SaveReportAsPdfRequest request)
        {
            try
            {
                var response = GetReportInfo(new GetReportInfoRequest { ReportId = request.ReportId });
                if (response == null || !response.Success)
                {
                    throw new Exception(response != null ? response.FailureInformation : "");
                }
                // Builds a default name from the report name, UniqueIdentifier and current time;
                // report 'Invoice' with identifier '42' gives Invoice_42_ followed by a
                // yyyyMMdd_hhmmss stamp and .pdf. The name is written back to the request, so a
                // reused request keeps it.
                if (string.IsNullOrEmpty(request.FileName))
                    request.FileName = string.Format("{0}_{1}_{2}.pdf", response.ReportInfo.Name,
                        request.UniqueIdentifier,
                        DateTime.Now.ToString("yyyyMMdd_hhmmss"));
                // The report receives its file name through a FILENAME parameter. The caller's
                // Parameters list is changed in place, so passing the same request again adds
                // another FILENAME entry.
                request.Parameters.Add(new ReportParameterViewModel
                {
                    ParameterName = "FILENAME",
                    TextValue = request.FileName,
                    ParameterType = ReportParameterControlTypes.TextBox
                });

                var saveToFileViewModel = new SaveToFileViewModel(response.ReportInfo.Definition, response.ReportInfo.TypeName,
                                                                  new List<ReportParameterViewModel>(request.Parameters), false);
                // ExportToPdf signals failure by returning false; the thrown message reaches the
                // caller as FailureInformation through the catch below.
                if (!saveToFileViewModel.ExportToPdf(request.Directory))
                    throw new Exception("Failed to export report to pdf. Please verify user access to directory.");

                // The path is combined here from Directory and FileName rather than reported back
                // by the exporter.
                return new SaveReportAsPdfResponse
                {
                    Success = true,
                    FullFilePath = Path.Combine(request.Directory, request.FileName)
                };
            }
            catch (Exception ex)
            {
                // Every failure, including a failed report lookup, becomes Success false with the
                // exception's message.
                return new SaveReportAsPdfResponse { Success = false, FailureInformation = ex.Message };
            }
        }
        /// <summary>
        /// Same flow as SaveReportAsPdf, with three differences: the default extension is .tif,
        /// isCard is passed to SaveToFileViewModel, and the returned path is whatever ExportToJpg
        /// reports. A null path from the exporter counts as failure.
        /// </summary>
        public static SaveReportAsPdfResponse SaveReportAsJpg(SaveReportAsPdfRequest request, bool isCard)
        {
            try
            {
                var response = GetReportInfo(new GetReportInfoRequest() { ReportId = request.ReportId });
                if (response == null || !response.Success)
                {
                    throw new Exception(response != null ? response.FailureInformation : "");
                }
                if (string.IsNullOrEmpty(request.FileName))
                    request.FileName = string.Format("{0}_{1}_{2}.tif", response.ReportInfo.Name,
                        request.UniqueIdentifier,
                        DateTime.Now.ToString("yyyyMMdd_hhmmss"));
                request.Parameters.Add(new ReportParameterViewModel
                {
                    ParameterName = "FILENAME",
                    TextValue = request.FileName,
                    ParameterType = ReportParameterControlTypes.TextBox
                });

                var saveToFileViewModel = new SaveToFileViewModel(response.ReportInfo.Definition, response.ReportInfo.TypeName,
                                                                  new List<ReportParameterViewModel>(request.Parameters), true, isCard);
                // Blocks the current thread for one second before exporting; when called through
                // SaveReportAsJpgWithCallBack, that is the caller's own thread.
                Thread.Sleep(1000);
                var fullFilePath = saveToFileViewModel.ExportToJpg(request.Directory, request.FileName);
                if (fullFilePath == null)
                    throw new Exception("Failed to export report to jpg. Please verify user access to directory.");

                return new SaveReportAsPdfResponse
                {
                    Success = true,
                    FullFilePath = fullFilePath
                };
            }
            catch (Exception ex)
            {
                return new SaveReportAsPdfResponse { Success = false, FailureInformation = ex.Message };
            }
        }
        #endregion Save As Helpers

        #region Shipment Document Information

        /// <summary>
        /// Get Shipment Document Parameter Name
        /// </summary>
        /// <param name="docType">docType</param>
        /// <returns>string</returns>
        public static string GetShipmentDocumentParameterName(Models.Shipping.ShipmentDocument docType)
        {
            // Maps a shipment document type to the report parameter name that receives its id.
            // DeliveryTicket and BillOfLading both map to ShipmentHeadId, and any unlisted value
            // returns an empty string.
            var requestName = string.Empty;
            switch (docType)
            {
                case Models.Shipping.ShipmentDocument.PackingList:
                    requestName = "PackListHeadId";
                    break;
                case Models.Shipping.ShipmentDocument.DeliveryTicket:
                    requestName = "ShipmentHeadId";
                    break;
                case Models.Shipping.ShipmentDocument.BillOfLading:
                    requestName = "ShipmentHeadId";
                    break;
                case Models.Shipping.ShipmentDocument.SalesInvoice:
                    requestName = "InvoiceHeadId";
                    break;
                case Models.Shipping.ShipmentDocument.SalesOrder:
                    requestName = "ContractHeadId";
                    break;
            }
            return requestName;
        }

        #endregion Shipment Document Information

        #region Data Source Connection
        /// <summary>
        /// Convert Telerik Report Data Sources
        /// </summary>
        /// <param name="connectionString">connectionString</param>
        public static void ConvertTelerikReportDataSources(string connectionString, FenlaRa.Client.BackOffice.Wpf.Classes.Reporting.FenlaRaReport report)
        {
            // DataSources is read by reflection as a non-public instance property of the report's
            // runtime type.
            var dataSourcesObject = report.GetType()
                .GetProperty("DataSources", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(report, null);
            if (dataSourcesObject is IList)
            {
                foreach (var dataSource in dataSourcesObject as IList)
                {
                    // Only sources whose exact type is SqlDataSource match; derived types fail
                    // this equality test. Among those, only sources still holding the literal
                    // connection-string name are switched to the supplied string, so a second run
                    // changes nothing.
                    if (dataSource.GetType() == typeof(SqlDataSource))
                    {
                        var ds = (SqlDataSource)dataSource;
                        if (ds.ConnectionString == "FenlaRa.SqLite.ConnectionString")
                            ds.ConnectionString = connectionString;
                    }
                }
            }
        }

        /// <summary>
        /// Check Report Data Source Connection
        /// </summary>
        public static bool CheckConnectionString(string connectionString)
        {
            // The argument is a key into the application's configured connection strings, and a
            // missing key throws inside the try. The method returns true only if the ODBC
            // connection opens and sqlite_master lists at least one table; any exception returns
            // false.
            try
            {
                using (var connection = new OdbcConnection(ConfigurationManager.ConnectionStrings[connectionString].ConnectionString))
                {
                    connection.Open();
                    var command = new OdbcCommand("SELECT name FROM sqlite_master WHERE type='table'", connection);
                    var hasRows = command.ExecuteReader().HasRows;
                    return hasRows;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        public void PrintById(Guid id, List<ReportParameterViewModel> parameters)
        {
            // Fetches the report definition in the background. On success it queues a PrintJob,
            // built with the given parameters, on the shared PrintJobQueue instance; on failure it
            // shows the failure text in an error box.
            AsyncWorker.Execute(() => GetReportInfo(new GetReportInfoRequest { ReportId = id }),
                response =>
                {
                    if (response.Success)
                    {
                        var printJob = new Models.Report.PrintJob(response.ReportInfo.Definition,
                          response.ReportInfo.TypeName, parameters);
                        PrintJobQueue.Instance.EnqueuePrintJob(printJob);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                });
        }
    }
}
