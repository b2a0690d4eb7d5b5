/*
 * Loads the lines of one cashier receipt from the back-office service and sizes a custom paper
 * page to fit them. The constructor reads the receipt number and reprint flag from the report
 * parameters. LoadData fetches the receipt, maps each returned item into a nested row model and
 * puts the yard logo on the first row. GetReceiptItemHeight should run after LoadData, because it
 * adds space for each loaded row and ticket to header and footer heights read from the layout XML
 * before writing PaperSize.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using Telerik.Reporting.Drawing;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class CashierWideReceiptReportModel : ViewModel
    {
        public string ReportXml;
        private bool _isReprint;
        private string _receiptNumber;
        /// <summary>
        /// Set to Custom in the constructor; the matching dimensions go into PaperSize, written by
        /// GetReceiptItemHeight.
        /// </summary>
        public PaperKind PaperKind;
        public SizeU PaperSize;
        private List<CashierWideReceiptDataModel> _cashierReceiptWideDataSource = new List<CashierWideReceiptDataModel>();

        public CashierWideReceiptReportModel(ObservableCollection<ReportParameterViewModel> parameters)
        {
            // Parameter names are matched case-insensitively by lowering them; without a
            // ReceiptNumber parameter a fixed fallback number is used.
            var param = parameters.FirstOrDefault(t => t.ParameterName.ToLower() == "receiptnumber");
            if (param != null)
                _receiptNumber = param.TextValue;
            else
                _receiptNumber = "60";

            // Without an IsReprint parameter the flag keeps its default of false.
            var isReprint = parameters.FirstOrDefault(t => t.ParameterName.ToLower() == "isreprint");
            if (isReprint != null) _isReprint = isReprint.BoolValue;

            PaperKind = PaperKind.Custom;
        }

        public List<CashierWideReceiptDataModel> CashierReceiptWideDataSource
        {
            get { return _cashierReceiptWideDataSource; }
            set { _cashierReceiptWideDataSource = value; }
        }

        public Image SignatureImage { get; set; }

        private static GetReceiptReportResponse GetReceiptReport(GetReceiptReportRequest request)
        {
            // The result is cast with as, so a missing result or one of another type becomes null
            // and is swapped for the helper's placeholder response, whose Success and
            // FailureInformation LoadData reads.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetReceiptReport(request)) as GetReceiptReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetReceiptReportResponse>();

            return response;
        }

        public void LoadData()
        {
            // Rows from an earlier load are dropped so repeated calls do not pile up lines.
            CashierReceiptWideDataSource.Clear();

            var getReceiptReportResponse = GetReceiptReport(new GetReceiptReportRequest
            {
                YardId = YardOptions.YardId,
                Parameters = { new ReportParameterInformation { ParameterName = "ReceiptNumber", TextValue = _receiptNumber } }
            });

            if (getReceiptReportResponse.Success)
            {
                foreach (var receiptInfo in getReceiptReportResponse.ReportItems)
                {
                    var model = new CashierWideReceiptDataModel();
                    Mapper.Map(receiptInfo, model);
                    CashierReceiptWideDataSource.Add(model);
                }

                if (YardOptions.UseLogoOnReports)
                {
                    // Only the first mapped row gets the logo; the other rows keep the empty
                    // default set by the row constructor.
                    var model = CashierReceiptWideDataSource.FirstOrDefault();
                    if (model != null)
                        model.CompanyLogo = YardOptions.LogoImage;
                }
            }
            else
            {
                MessageBoxHelper.ShowError(getReceiptReportResponse.FailureInformation);
                // On failure the list is replaced by a new empty one, so a report bound to it
                // shows no lines.
                CashierReceiptWideDataSource = new List<CashierWideReceiptDataModel>();
            }
        }

        /// <summary>
        /// Returns false and leaves PaperSize unchanged when the XML is null or lacks either
        /// section; otherwise sets PaperSize and returns true.
        /// </summary>
        public bool GetReceiptItemHeight(string reportXml)
        {
            if (reportXml == null)
                return false;

            // Splitting on '<' gives one segment per element, so each search below finds the first
            // element whose text names the section.
            var reportSegment = reportXml.Split('<').ToList();

            var pageHeaderSection = reportSegment.FirstOrDefault(l => l.Contains("PageHeaderSection"));
            var pageFooterSection = reportSegment.FirstOrDefault(l => l.Contains("ReportFooterSection"));
            if (pageHeaderSection == null || pageFooterSection == null)
                return false;

            var headerValues = pageHeaderSection.Split().FirstOrDefault(data => data.Contains("Height"));
            var footerValues = pageFooterSection.Split().FirstOrDefault(data => data.Contains("Height"));

            // The pattern takes word-and-dot runs that follow a quote, so a token such as
            // Height="1.5in" yields "1.5in"; the matches are joined into one string.
            var headerData = Regex.Matches(headerValues, "(?<=\")[\\w\\.]+(?!=\")").Cast<Match>().Aggregate(string.Empty, (current, item) => current + item);
            var footerData = Regex.Matches(footerValues, "(?<=\")[\\w\\.]+(?!=\")").Cast<Match>().Aggregate(string.Empty, (current, item) => current + item);

            var hData = headerData.Substring(headerData.Length - 2, 2);
            var fData = footerData.Substring(footerData.Length - 2, 2);

            headerData = headerData.Remove(headerData.Length - 2, 2);
            footerData = footerData.Remove(footerData.Length - 2, 2);

            // Each row takes 0.27 inch, and a row with a nonzero deduct weight or deduct dollar
            // amount takes another 0.27 for each of them.
            var sectionHeight = CashierReceiptWideDataSource.Sum(paidItem => 0.27);
            foreach (var item in CashierReceiptWideDataSource)
            {
                if (item.DeductWeight != decimal.Zero)
                    sectionHeight += 0.27;
                if (item.DeductDollarAmount != decimal.Zero)
                    sectionHeight += 0.27;
            }

            var distinctTicket = CashierReceiptWideDataSource.Select(i => i.TicketNumber).Distinct().Count();

            // Example: 3 rows across 2 tickets, one with a deduct weight, gives 1.08 for lines and
            // 3.0 for tickets; with a 1.5 header and 0.5 footer the page is 6.08 inches.
            var reportHeight = (distinctTicket * 1.5) + sectionHeight + Convert.ToDouble(headerData) + Convert.ToDouble(footerData);

            PaperSize = new SizeU(Unit.Inch(4.05), Unit.Inch(reportHeight));

            return true;
        }

        public class CashierWideReceiptDataModel : ReportPrintedReceiptInformation
        {
            /// <summary>
            /// Starts each row with empty images and seal, a check number of "0" and the current
            /// yard name, before LoadData maps the service item onto it.
            /// </summary>
            public CashierWideReceiptDataModel()
            {
                CompanyLogo = default(byte[]);
                CurrentYard = YardOptions.YardName;
                SignatureImage = null;
                Signaturepath = string.Empty;
                Barcode = null;
                UserSeal = default(byte[]);
                CheckNumber = "0";
                ThumbprintImage = null;
                DriversLicenseImage = null;
            }

            public string Barcode { get; set; }

            public string Signaturepath { get; set; }

            public byte[] UserSeal { get; set; }

            public byte[] CompanyLogo { get; set; }

            public string CurrentYard { get; set; }

            public Image SignatureImage { get; set; }

            public string CheckNumber { get; set; }

            public Image ThumbprintImage { get; set; }

            public Image DriversLicenseImage { get; set; }
        }
    }
}
