/*
 * Builds the data for a scale ticket report from name/value report parameters. The constructor
 * reads the ticket number and reprint flag, then LoadData fetches the ticket's rows from the
 * back-office service and maps each into a ScaleTicketReportDataModel. It attaches the yard name,
 * an optional logo and a signature image to the first row only. GetScaleTicketItemHeight then
 * sizes a 4-inch-wide custom page from the report definition's header and footer heights plus an
 * allowance per row. It counts the rows in ScaleTicketReportDataSource, so LoadData must run
 * first, which the constructor already does.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Telerik.Reporting.Drawing;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class ScaleTicketReportModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        #region Constructor

        /// <summary>
        /// Parameter names are matched case-insensitively by lowering them. Both fields are set
        /// before LoadData runs at the end, because LoadData reads them, so constructing the model
        /// calls the service at once. Ticket-number text that is not numeric makes Convert.ToInt64
        /// throw.
        /// </summary>
        public ScaleTicketReportModel(ObservableCollection<ReportParameterViewModel> parameters)
        {
            var ticketNumberParam = parameters.FirstOrDefault(t => t.ParameterName.ToLower() == "ticketnumber");
            if (ticketNumberParam != null)
                _ticketNumber = Convert.ToInt64(ticketNumberParam.TextValue);
            else
                _ticketNumber = 1731;

            var isReprintParam = parameters.FirstOrDefault(t => t.ParameterName.ToLower() == "isreprint");
            if (isReprintParam != null)
                _isReprint = isReprintParam.BoolValue;
            PaperKind = PaperKind.Custom;
            LoadData();
        }

        #endregion

        #region Properties

        public List<ScaleTicketReportDataModel> ScaleTicketReportDataSource
        {
            get { return _scaleTicketReportDataSource; }
            set { _scaleTicketReportDataSource = value; }
        }

        public Image SignatureImage { get; set; }

        private bool _isReprint;
        private long _ticketNumber;
        private List<ScaleTicketReportDataModel> _scaleTicketReportDataSource = new List<ScaleTicketReportDataModel>();

        public PaperKind PaperKind;
        public SizeU PaperSize;

        public SizeU GetScaleTicketItemHeight(string reportXml)
        {
            #region Get page header

            // Splitting on '<' leaves each element's text at the start of its own piece. The page
            // header is preferred over the report header, and the report footer over the page
            // footer. If either section is missing, the current PaperSize is returned unchanged.
            var reportElements = reportXml.Split('<').ToList();

            var reportHeader = reportElements.FirstOrDefault(l => l.Contains("PageHeaderSection"));
            if (reportHeader == null)
                reportHeader = reportElements.FirstOrDefault(l => l.Contains("ReportHeaderSection"));

            var reportFooter = reportElements.FirstOrDefault(l => l.Contains("ReportFooterSection"));
            if (reportFooter == null)
                reportFooter = reportElements.FirstOrDefault(l => l.Contains("PageFooterSection"));
            if (reportHeader == null || reportFooter == null)
            {
                return PaperSize;
            }
            // Split() with no arguments breaks on whitespace. Each section found must therefore
            // carry a whitespace-separated token containing "Height".
            var header = reportHeader.Split().FirstOrDefault(data => data.Contains("Height"));
            var footer = reportFooter.Split().FirstOrDefault(data => data.Contains("Height"));

            // The pattern takes the word and dot characters that follow a quote, and the matches
            // are joined. For Height="1.5in" this yields "1.5in": the last two characters "in" are
            // split off as the unit and "1.5" is kept as the number.
            var reportMatches = Regex.Matches(header, "(?<=\")[\\w\\.]+(?!=\")").Cast<Match>().Aggregate(string.Empty, (current, item) => current + item);
            var footerMatches = Regex.Matches(footer, "(?<=\")[\\w\\.]+(?!=\")").Cast<Match>().Aggregate(string.Empty, (current, item) => current + item);
            var reportMatchesUnit = reportMatches.Substring((reportMatches.Length - 2), 2);
            var footerMatchesUnit = footerMatches.Substring((footerMatches.Length - 2), 2);
            reportMatches = reportMatches.Remove(reportMatches.Length - 2, 2);
            footerMatches = footerMatches.Remove(footerMatches.Length - 2, 2);


            // Each row adds 0.27, so this equals 0.27 times the row count. Rows with a deduct
            // weight or a deduct dollar amount add 0.27 more for each.
            var reportItemHeight = ScaleTicketReportDataSource.Sum(item => 0.27);

            foreach (var item in ScaleTicketReportDataSource)
            {
                if (item.DeductWeight != 0)
                {
                    reportItemHeight += 0.27;
                }
                if (item.DeductDollarAmount != 0)
                {
                    reportItemHeight += 0.27;
                }
            }

            // The sum is passed to Unit.Inch whatever unit was read. For example, 3 rows with one
            // deduct weight give 1.08; with a header of 1.5 and a footer of 0.5, the height is
            // 0.75 + 1.08 + 1.5 + 0.5 = 3.83 inches.
            var height = 0.75 + reportItemHeight + Convert.ToDouble(reportMatches) + Convert.ToDouble(footerMatches);
            PaperSize = new SizeU(Unit.Inch(4), Unit.Inch(height));
            #endregion
            return PaperSize;
        }

        public void LoadData()
        {
            ScaleTicketReportDataSource.Clear();
            // The service is asked only for the stored ticket number, sent as text, together with
            // the computer's sort setting.
            var getScaleTicketReportResponse = GetScaleTicketReport(new GetScaleTicketReportRequest { AllowSort = ComputerSettings.ScalePurchaseTicketAllowSort, Parameters = { new ReportParameterInformation { ParameterName = "TicketNumber", TextValue = _ticketNumber.ToString() } } });
            if (getScaleTicketReportResponse.Success)
            {
                if (getScaleTicketReportResponse.ReportItems.Any())
                {
                    foreach (var item in getScaleTicketReportResponse.ReportItems)
                    {
                        var temp = new ScaleTicketReportDataModel();
                        Mapper.Map(item, temp);
                        ScaleTicketReportDataSource.Add(temp);
                    }
                    // The list is known to be non-empty here, so FirstOrDefault returns a row.
                    // Report-wide values such as yard and logo live on that first row only.
                    ScaleTicketReportDataSource.FirstOrDefault().CurrentYard = YardOptions.YardName;
                    if (YardOptions.UseLogoOnReports)
                    {
                        ScaleTicketReportDataSource.FirstOrDefault().CompanyLogo = YardOptions.LogoImage;
                    }
                    // A signature is attached only when both settings are on. For a fresh print it
                    // comes from the temporary folder file, if that file exists.
                    if (ComputerSettings.SignaturePadCloseEnabled)
                        if (ComputerSettings.ScalePurchaseTicketPrintWithSignature)
                            if (_isReprint)
                            {
                                LoadSigImageFromJpegger();
                            }
                            else
                            {
                                var filePath = Path.GetTempPath() + "sig_without_text.jpg";
                                if (File.Exists(filePath))
                                {
                                    ScaleTicketReportDataSource.FirstOrDefault().SignatureImage = Helper.GetImageFromFile(filePath);
                                }
                            }
                }
                else
                {
                    MessageBoxHelper.Show("No data found");
                    // On no data or on a failed call, the user is told and the source ends as an
                    // empty list.
                    ScaleTicketReportDataSource = new List<ScaleTicketReportDataModel>();
                }
            }
            else
            {
                MessageBoxHelper.ShowError(getScaleTicketReportResponse.FailureInformation);
                ScaleTicketReportDataSource = new List<ScaleTicketReportDataModel>();
            }
        }

        private static GetScaleTicketReportResponse GetScaleTicketReport(GetScaleTicketReportRequest request)
        {
            // The as cast yields null when the call returns something other than a
            // GetScaleTicketReportResponse. Both that case and a null result fall back to
            // PopulateNullResponse.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetScaleTicketReport(request)) as GetScaleTicketReportResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetScaleTicketReportResponse>();
        }

        private void LoadSigImageFromJpegger()
        {
        }

        /// <summary>
        /// Extends the service's scale ticket row with the images and the yard name used for
        /// printing. The constructor resets several inherited values, such as weights, prices and
        /// the freight flags, to zero, false, empty or null.
        /// </summary>
        public class ScaleTicketReportDataModel : ReportScaleTicketInformation
        {
            public ScaleTicketReportDataModel()
            {
                CompanyLogo = null;
                SignatureImage = null;
                UserSeal = null;
                VehicleDescription = String.Empty;
                TotalNetTon = 0;
                NetTonConversionFactor = 0;
                TicketTotal = 0;
                NetWeight = 0;
                PrintPrices = false;
                Quantity = 0M;
                IsQuantityPurchase = false;
                FreightPaid = 0M;
                ShowFreightTicketData = false;
                FreightTicketNumber = null;
            }
            public byte[] CompanyLogo { get; set; }
            public string CurrentYard { get; set; }
            public Image SignatureImage { get; set; }
            public string Signaturepath { get; set; }
            public decimal TotalNetTon { get; set; }
            public byte[] UserSeal { get; set; }
        }

        #endregion
    }
}
