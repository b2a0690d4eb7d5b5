/*
 * Loads a report definition into a FenlaRaReport and prints it to the printer named by the report
 * parameters. LoadReport is meant to run before PrintReport; otherwise the default report is
 * printed and the XPS path is never taken. PrintReport reads the "printer" and "numberprintcopies"
 * parameters. It then either prints directly through Telerik's ReportProcessor, or renders XPS to
 * a temp file and prints that file from a separate STA thread. After sending the job it checks WMI
 * for an offline printer and deletes temporary signature and export files for receipt and purchase
 * reports.
 */
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
    using FenlaRa.Service.Contracts.BackOffice.Information;
    using System;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Printing;
    using System.Threading;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Xps.Packaging;
    using Telerik.Reporting;
    using Telerik.Reporting.Processing;
    using Telerik.Reporting.XmlSerialization;

    public class PrintJob
    {
        /// <summary>
        /// XPS print path
        /// </summary>
        private static string _xpsPrintPath;

        /// <summary>
        /// XPS print flag
        /// </summary>
        private bool _xpsPrint;

        /// <summary>
        /// The initializer bypasses the Report setter, so this first report is not attached to
        /// InstanceReportSource until Report is assigned.
        /// </summary>
        private FenlaRaReport _report = new FenlaRaReport();

        /// <summary>
        /// Only stores the inputs and creates the serializer and the instance source; no report is
        /// built until LoadReport runs.
        /// </summary>
        public PrintJob(string reportDefinition, string reportTypeName,
            List<ReportParameterViewModel> parameters)
        {
            ReportDefinition = reportDefinition;
            ReportTypeName = reportTypeName;
            Parameters = parameters;
            XmlSerializer = new ReportXmlSerializer();
            InstanceReportSource = new InstanceReportSource();
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        public List<ReportParameterViewModel> Parameters { get; set; }

        public ObjectDataSource DataSource { get; private set; }

        public InstanceReportSource InstanceReportSource { get; private set; }

        public FenlaRaReport Report
        {
            get { return _report; }
            // Keeps InstanceReportSource.ReportDocument in step with the report on every
            // assignment.
            set
            {
                _report = value;
                InstanceReportSource.ReportDocument = value;
            }
        }

        /// <summary>
        /// Gets or sets the report definition.
        /// </summary>
        public string ReportDefinition { get; set; }

        /// <summary>
        /// Gets or sets the name of the report type.
        /// </summary>
        public string ReportTypeName { get; set; }

        public ReportXmlSerializer XmlSerializer { get; set; }

        /// <summary>
        /// WPF print dialogs and XPS documents need a single-threaded apartment, so printing runs
        /// on a new STA thread; this method returns before printing finishes.
        /// </summary>
        public static void PrintXps(PrinterSettings printerSettings)
        {
            var thread = new Thread(PrintXpsImplementation);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(printerSettings);
        }

        /// <summary>
        /// This is the thread's entry point, which receives an object; any argument that is not
        /// PrinterSettings is ignored without logging.
        /// </summary>
        private static void PrintXpsImplementation(object obj)
        {
            var objAsPrinterSettings = obj as PrinterSettings;
            if (objAsPrinterSettings != null)
            {
                // The argument's static type is now PrinterSettings, so this call binds to the
                // overload that does the printing, not back to this one.
                PrintXpsImplementation(objAsPrinterSettings);
            }
        }

        /// <summary>
        /// Scans every printer that WMI reports in Win32_Printer. If several names match, the last
        /// one's WorkOffline value wins. If none match, or the query throws (logged), the result is
        /// false.
        /// </summary>
        public bool PrinterOffline(string printerSettingsName)
        {
            var offline = false;
            try
            {
                var queryCollection = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");
                var queryCollection1 = queryCollection.Get();
                foreach (var mo in queryCollection1)
                {
                    // The printer name is lowercased but the argument is not, so only a lowercase
                    // argument can match; PrintReport passes one.
                    if (mo["Name"].ToString().ToLower().Equals(printerSettingsName))
                    {
                        offline = (mo["WorkOffline"].ToString().ToLower().Equals("true"));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
            }

            return offline;
        }

        public void PrintReport()
        {
            try
            {
                var parameter =
                    Parameters.FirstOrDefault(p => p.ParameterName.ToLower() == "printer");

                var parameterCopy =
                    Parameters.FirstOrDefault(p => p.ParameterName.ToLower() == "numberprintcopies");

                var printerSettings = new PrinterSettings();

                // With no printer parameter, the default print queue is used, and a parameter
                // holding its name is made so the error message below can still show it.
                if (parameter == null)
                {
                    var printerName = LocalPrintServer.GetDefaultPrintQueue().FullName;
                    printerSettings.PrinterName = printerName;
                    parameter = new ReportParameterViewModel { TextValue = printerName };
                }
                else
                {
                    printerSettings.PrinterName = parameter.TextValue;
                }

                // Copies default to 1 when the parameter is missing or blank; "3" gives 3. Text
                // that is not a number makes Convert.ToInt16 throw, which lands in the catch
                // below.
                if (parameterCopy == null || string.IsNullOrEmpty(parameterCopy.TextValue))
                {
                    printerSettings.Copies = 1;
                }
                else
                {
                    printerSettings.Copies = Convert.ToInt16(parameterCopy.TextValue);
                }

                // Zero copies returns at once: nothing prints and no temp files are deleted.
                if (printerSettings.Copies == 0)
                {
                    return;
                }

                // IsValid is false when the name does not match an installed printer, which leads
                // to the error status below.
                if (printerSettings.IsValid)
                {
                    var printController = new StandardPrintController();
                    var reportProcessor = new ReportProcessor();
                    reportProcessor.PrintController = printController;
                    // A new InstanceReportSource wraps the current Report here, rather than the
                    // one held in the property.
                    var instanceReportSource = new InstanceReportSource();
                    instanceReportSource.ReportDocument = Report;
                    if (_xpsPrint)
                    {
                        // The XPS output is written to the temp folder under the rendered
                        // document's name and extension. FileMode.Create overwrites any earlier
                        // file of that name.
                        var result = reportProcessor.RenderReport("XPS", instanceReportSource, new System.Collections.Hashtable());

                        var documentExtension = result.DocumentName + "." + result.Extension;
                        var documentPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), documentExtension);

                        using (var fs = new FileStream(documentPath, System.IO.FileMode.Create))
                        {
                            fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                        }
                        // The path goes into the static field before the thread starts, because
                        // the thread reads it from there and not from its argument.
                        _xpsPrintPath = documentPath;
                        PrintXps(printerSettings);
                    }
                    else
                    {
                        reportProcessor.PrintReport(instanceReportSource, printerSettings);
                    }

                    // The offline check runs after the job has been sent, which is why the message
                    // says the report is queued.
                    if (PrinterOffline(printerSettings.PrinterName.ToLower()))
                    {
                        MessageBoxHelper.Show("Printer is not connected. Print report has been added to its queue.",
                            "");
                    }

                    // GetTempPath ends with a directory separator, so plain concatenation gives a
                    // valid file path.
                    if (ReportTypeName == "CashierReceipt" || ReportTypeName == "ScalePurchase")
                    {
                        if (File.Exists(System.IO.Path.GetTempPath() + "sig_without_text.jpg"))
                        {
                            File.Delete(System.IO.Path.GetTempPath() + "sig_without_text.jpg");
                        }
                    }

                    if (ReportTypeName == "CashierReceipt" || ReportTypeName == "ScalePurchase")
                    {
                        if (File.Exists(System.IO.Path.GetTempPath() + "MobileSignature.jpg"))
                        {
                            File.Delete(System.IO.Path.GetTempPath() + "MobileSignature.jpg");
                        }
                    }

                    // The export file is removed only after a cashier receipt, and is looked up
                    // under the thumbnail images folder, not the temp folder.
                    if (ReportTypeName == "CashierReceipt" && File.Exists(YardOptions.JpeggerThumbnailImagesPath + @"\export.csv"))
                    {
                        File.Delete(YardOptions.JpeggerThumbnailImagesPath + @"\export.csv");
                    }

                }
                else
                {
                    // parameter cannot be null here, because the missing-parameter case replaced
                    // it above.
                    StatusMessageHelper.Show("The requested printer (" + parameter.TextValue +
                                             ") is not available. Check configuration", ApplicationStatus.Error, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad copy count or a file error, is logged and reported
                // only as a warning status.
                LoggingMediator.Log("PrintReport", LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Exception);
                StatusMessageHelper.Show("Unable to print. Please retry", ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// XPS print implementation
        /// </summary>
        /// <param name="printerSettings"></param>
        private static void PrintXpsImplementation(PrinterSettings printerSettings)
        {
            // The printer must be found in the printer information list; otherwise the failure is
            // logged and nothing is printed.
            var printerInformation = Helper.GetPrinterInformation().FirstOrDefault(p => p.Name == printerSettings.PrinterName);
            if (printerInformation == null)
            {
                LoggingMediator.Log(new Exception(string.Format("Unable to locate printer '{0}'", printerSettings.PrinterName)), LogEventType.Exception);
                return;
            }

            try
            {
                // print to a network printer
                var ps = new PrintServer(@"\\" + printerInformation.Server);
                // The queue is fetched by the full printer name from the server recorded in the
                // matching printer information.
                var pq = ps.GetPrintQueue(printerSettings.PrinterName);
                // Each copy reopens the XPS file and prints it as a separate job titled "Inventory
                // Tag", so Copies = 2 sends two jobs. An exception stops the remaining copies and
                // is only logged.
                for (var i = 0; i < printerSettings.Copies; i++)
                {
                    var printDialog = new PrintDialog { PrintQueue = pq };
                    var xpsDocument = new XpsDocument(_xpsPrintPath, FileAccess.ReadWrite);
                    printDialog.PrintDocument(
                        xpsDocument.GetFixedDocumentSequence().DocumentPaginator, "Inventory Tag");
                    xpsDocument.Close();
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
            }
        }

        /// <summary>
        /// The generator gets a copy of the parameter list and the current Report to work from.
        /// </summary>
        public void LoadReport()
        {
            var reportGenerator = new ReportGenerator
            {
                ReportDefinition = ReportDefinition,
                ReportParameters = new List<ReportParameterViewModel>(Parameters),
                ReportTypeName = ReportTypeName,
                Report = Report,
            };

            // If the generator reports failure, Report keeps its previous value, but the paper
            // checks below still run on it.
            if (reportGenerator.LoadReport()) Report = reportGenerator.Report;
            // Only custom, non-continuous paper takes the generator's paper size. An
            // InventoryTagSlip on standard or continuous paper therefore prints directly, and once
            // set, the XPS flag is never cleared on this instance.
            if (Report.PageSettings.PaperKind == PaperKind.Custom && !Report.PageSettings.ContinuousPaper)
            {
                Report.PageSettings.PaperSize = reportGenerator.PaperSize;
                if (reportGenerator.ReportTypeName == "InventoryTagSlip")
                {
                    //set XPS print flag
                    _xpsPrint = true;
                }
            }
        }
    }
}
