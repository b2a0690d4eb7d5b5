/*
 * Fetches buying-activity summary figures for a date range from the back-office service and holds
 * them for a report. Constructing BuyingActivityReportModel creates a zero-filled
 * BuyingActivityDataViewModel, then LoadData builds a request with start and end date parameters
 * and passes it to BuyingActivityReport, which calls IBackOfficeService through ServiceHelper. On
 * success the first row of the result is mapped onto that existing instance. On failure an error
 * box is shown and the zeros stay. Callers then read the figures through the property or the
 * getter, which return the same object.
 */
using System;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Summary figures for the buying-activity report. Every value is nullable but starts at zero,
    /// so fields the service result does not fill still print as 0.
    /// </summary>
    public class BuyingActivityDataViewModel
    {
        /// <summary>
        /// Totals such as TotalTickets or TotalPaidAmount are never computed from their parts in
        /// this code; each field holds only what the constructor or the mapper put there, so a
        /// total can differ from the sum of its same-day and different-day parts if the result
        /// supplies such values.
        /// </summary>
        public BuyingActivityDataViewModel()
        {
            ClosedTickets = 0;
            HeldTickets = 0;
            PartiallyPaid = 0;
            FullyPaid = 0;
            TotalTickets = 0;
            PartiallyPaidTicketAmount = 0;
            FullyPaidTicketAmount = 0;
            TotalPaidAmount = 0;
            PurchaseAmountClosedTicket = 0;
            PurchaseAmountPartialTicket = 0;
            PurchaseAmountFullTicket = 0;
            TotalPurchaseAmount = 0;
            CheckPaymentTotal = 0;
            CheckPaidSameDay = 0;
            CheckPaidDifferentDay = 0;
            AtmPaymentsTotal = 0;
            AtmPaymentsSameDay = 0;
            AtmPaymentsDifferentday = 0;
            EzCashTotal = 0;
            EzCashSameDay = 0;
            EzCashDifferentDay = 0;
            CashTotal = 0;
            CashSameDay = 0;
            CashDifferentDay = 0;
            InvoiceTotal = 0;
            InvoiceSameDay = 0;
            InvoiceDifferentDay = 0;
            CashierTotalPaid = 0;
            CashierTotalSameDay = 0;
            CashierTotalDifferentDay = 0;
        }

        public int? ClosedTickets { get; set; }
        public int? HeldTickets { get; set; }
        public int? PartiallyPaid { get; set; }
        public int? FullyPaid { get; set; }
        public int? TotalTickets { get; set; }
        public decimal? PartiallyPaidTicketAmount { get; set; }
        public decimal? FullyPaidTicketAmount { get; set; }
        public decimal? TotalPaidAmount { get; set; }
        public decimal? PurchaseAmountClosedTicket { get; set; }
        public decimal? PurchaseAmountPartialTicket { get; set; }
        public decimal? PurchaseAmountFullTicket { get; set; }
        public decimal? TotalPurchaseAmount { get; set; }
        public decimal? CheckPaymentTotal { get; set; }
        public decimal? CheckPaidSameDay { get; set; }
        public decimal? CheckPaidDifferentDay { get; set; }
        public decimal? AtmPaymentsTotal { get; set; }
        public decimal? AtmPaymentsSameDay { get; set; }
        public decimal? AtmPaymentsDifferentday { get; set; }
        public decimal? EzCashTotal { get; set; }
        public decimal? EzCashSameDay { get; set; }
        public decimal? EzCashDifferentDay { get; set; }
        public decimal? CashTotal { get; set; }
        public decimal? CashSameDay { get; set; }
        public decimal? CashDifferentDay { get; set; }
        public decimal? InvoiceTotal { get; set; }
        public decimal? InvoiceSameDay { get; set; }
        public decimal? InvoiceDifferentDay { get; set; }
        public decimal? CashierTotalPaid { get; set; }
        public decimal? CashierTotalSameDay { get; set; }
        public decimal? CashierTotalDifferentDay { get; set; }
    }

    /// <summary>
    /// Loads the summary once, in the constructor. Read the result through BuyingActivityDataSource
    /// or GetBuyingActivityData.
    /// </summary>
    public class BuyingActivityReportModel
    {
        /// <summary>
        /// The service call, and any error box, run synchronously while the object is being
        /// constructed, so each new instance makes its own call for its own date range.
        /// </summary>
        public BuyingActivityReportModel(DateTime startDate, DateTime endDate)
        {
            // The instance must exist before LoadData, because the mapper fills this object rather
            // than creating a new one.
            BuyingActivityDataSource = new BuyingActivityDataViewModel();
            LoadData(startDate, endDate);
        }

        public BuyingActivityDataViewModel BuyingActivityDataSource { get; set; }

        /// <summary>
        /// Returns the object the property exposes, without reloading; if a caller assigns the
        /// public property, this returns the assigned object instead.
        /// </summary>
        public BuyingActivityDataViewModel GetBuyingActivityData()
        {
            return BuyingActivityDataSource;
        }

        private static BuyingActivityReportResponse BuyingActivityReport(BuyingActivityReportRequest request)
        {
            var helper = new ServiceHelper();

            // The as cast yields null both for a null result and for a result of any other type,
            // and both cases fall through to the substitute response on the next line, so LoadData
            // gets an object whose Success it can check.
            var response = helper.Call<IBackOfficeService>(service => service.BuyingActivityReport(request)) as BuyingActivityReportResponse;

            return response ?? ServiceHelper.PopulateNullResponse<BuyingActivityReportResponse>();
        }

        private void LoadData(DateTime startDate, DateTime endDate)
        {
            // Parameters uses a collection initializer without new, so the two date entries are
            // added to the collection the request already holds; the dates are passed as given,
            // with no check that startDate precedes endDate.
            var response = BuyingActivityReport(new BuyingActivityReportRequest
            {
                Parameters =
                {
                    new ReportParameterInformation { ParameterType = ReportParameterControlTypes.StartDate, DateValue = startDate },
                    new ReportParameterInformation { ParameterType = ReportParameterControlTypes.EndDate, DateValue = endDate }
                }
            });

            if (response.Success)
            {
                // Maps the result's row onto the existing instance. Fields the result does not
                // supply keep their zero defaults.
                Mapper.Map(response.BuyingActivityReport.Collection.FirstOrDefault(), BuyingActivityDataSource);
            }
            else
            {
                // After an error the data source remains the zero-filled instance, so the report
                // still renders with all figures at 0.
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }
    }
}
