/*
 * Builds the rows for a general ledger purchases-and-payments report by calling back office
 * service operations and merging their results into one response. GetReportInformation either
 * queries check payments alone, when a ChecksOnly parameter is true, or queries seven sources:
 * purchases, purchase adjustments and five payment kinds. It runs them as tasks and concatenates
 * their rows. Purchases are paged, and the TotalPages of the first page decides how many more
 * pages are fetched. Extra write-off and cash rows are then derived from rounding, truncation and
 * EZCash remainder amounts, and a date range is taken from the report's date parameters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerBuyGenerator
    {
        /// <summary>
        /// Report parameters read afresh each time a request is built, so every service call sees
        /// the list as it is at that moment.
        /// </summary>
        public ReportArgs Args { set; get; }

        public GeneralLedgerBuyGenerator(ReportArgs args)
        {
            Args = args;
        }

        /// <summary>
        /// Success is set to true only after every queued source has finished; a failing source
        /// throws out of this method instead of returning a response with Success false.
        /// </summary>
        public GetGeneralLedgerReportResponse GetReportInformation()
        {
            var response = new GetGeneralLedgerReportResponse();

            // A missing ChecksOnly parameter counts as false, which selects the full seven-source
            // report.
            var checksOnly =
                Args.ReportParameterInformationList.FirstOrDefault(x => x.ParameterName == "ChecksOnly");
                
            // The array size must match the slots filled below. Because ?? binds tighter than ?:,
            // a null parameter gives (false ? 1 : 7), which is 7.
            var tasks = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>[checksOnly?.BoolValue ?? false ? 1 : 7];
            if (checksOnly != null && checksOnly.BoolValue)
            {
                tasks[0] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPayments(GetCheckPaymentsAsync));
            }
            else
            {
                tasks[0] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPurchases(false));
                tasks[1] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPurchases(true));
                tasks[2] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPayments(GetCashPaymentsAsync));
                tasks[3] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPayments(GetEzCashPaymentsAsync));
                tasks[4] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPayments(GetWriteOffPaymentsAsync));
                tasks[5] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPayments(GetCheckPaymentsAsync));
                tasks[6] = new Task<IEnumerable<GlPurchasesAndPaymentsReportInformation>>(() => GetPayments(GetCreditCardPaymentsAsync));
            }

            try
            {
                // Each task is started and waited on before the next one starts, so the sources
                // are fetched one after another. The first failure leaves the loop, and the
                // remaining tasks are never started.
                foreach (var task in tasks)
                {
                    task.Start();
                    task.Wait();
                }
            }
            catch (AggregateException e)
            {
                // Flattening collapses AggregateExceptions nested by the inner Wait calls into a
                // single level of inner exceptions.
                throw e.Flatten();
            }

            // Rows are appended in slot order: purchases, adjustments, cash, EZCash, write-off,
            // check, then credit card.
            foreach (var task in tasks)
            {
                response.ReportData.AddRange(task.Result);
            }

            // The derived rows are built into a separate list before being appended, so ReportData
            // is not changed while it is being enumerated. Appended rows are not scanned again.
            response.ReportData.AddRange(GetTruncatedAndRemainder(response.ReportData));
            response.Success = true;

            // If a date parameter is missing or has no value, DateTime.Now is used for that end of
            // the range.
            var startDateParam = Args.ReportParameterInformationList.FirstOrDefault(r => r.ParameterType == ReportParameterControlTypes.StandardDatePicker);
            var endDateParam = Args.ReportParameterInformationList.FirstOrDefault(r => r.ParameterType == ReportParameterControlTypes.EndDatePicker);

            response.DateRange.Add(new ReportExtendedDateInfo
                {
                    StartDate = startDateParam?.DateValue ?? DateTime.Now,
                    EndDate = endDateParam?.DateValue ?? DateTime.Now
                });

            return response;
        }
        
        /// <summary>
        /// Produces extra rows from the fetched ones. Each item with a rounding or truncation
        /// amount yields a negative write-off row, and each EZCash item with a cash remainder
        /// yields a cash payment row. The accounting, currency and vendor fields are copied onto
        /// both kinds of row.
        /// </summary>
        private IEnumerable<GlPurchasesAndPaymentsReportInformation> GetTruncatedAndRemainder(IEnumerable<GlPurchasesAndPaymentsReportInformation> items)
        {
            var glList = new List<GlPurchasesAndPaymentsReportInformation>();

            foreach (var item in items)
            {
                // RoundAmount wins when both are set. With RoundAmount 0 and
                // TicketItemTruncatedAmount 0.37, the row pays -0.37. With RoundAmount 0.25 and
                // TicketItemTruncatedAmount 0.37, it pays -0.25.
                if (item.RoundAmount != decimal.Zero || item.TicketItemTruncatedAmount != decimal.Zero)
                {
                    var truncated = new GlPurchasesAndPaymentsReportInformation
                    {
                        Category = "FenlaRa WriteOff Payments",
                        GlType = (int)GlTransferItemType.WriteOff,
                        WriteOffPayToCompany = item.WriteOffPayToCompany,
                        WriteOffPaidDate = item.WriteOffPaidDate,
                        WriteOffAmountPaid =
                            (item.RoundAmount != decimal.Zero
                                ? item.RoundAmount
                                : item.TicketItemTruncatedAmount)*
                            decimal.MinusOne,

                        //Accounting information 
                        TransferredToAccounting = item.TransferredToAccounting,
                        DateTransferredToAccounting = item.DateTransferredToAccounting,
                        IsTransferred = item.IsTransferred,
                        TransferReferenceNumber = item.TransferReferenceNumber,
                        ConversionFactorAtPayment = item.ConversionFactorAtPayment,
                        IsPaidInDefaultCurrency = item.IsPaidInDefaultCurrency,
                        CurrencyId = item.CurrencyId,
                        CurrencyCode = item.CurrencyCode,
                        VendorName = item.VendorName,
                        DefaultVendorName = item.DefaultVendorName
                    };
                    glList.Add(truncated);
                }

                // The remainder keeps the sign of CashRemainderPaid. For example, an EZCash item
                // with CashRemainderPaid 12.50 adds a cash payment row of 12.50 under the same
                // CashId.
                if (item.GlType == (int)GlTransferItemType.EZCash && item.CashRemainderPaid != decimal.Zero)
                {
                    var remainder = new GlPurchasesAndPaymentsReportInformation
                    {
                        Category = "FenlaRa Cash Payments",
                        GlType = (int)GlTransferItemType.CashPayment,
                        CashId = item.CashId,
                        CashPayToCompany = item.CashPayToCompany,
                        CashPaidDate = item.CashPaidDate,
                        CashAmountPaid = item.CashRemainderPaid,
                        
                        //Accounting information
                        TransferredToAccounting = item.TransferredToAccounting,
                        DateTransferredToAccounting = item.DateTransferredToAccounting,
                        IsTransferred = item.IsTransferred,
                        TransferReferenceNumber = item.TransferReferenceNumber,
                        ConversionFactorAtPayment = item.ConversionFactorAtPayment,
                        IsPaidInDefaultCurrency = item.IsPaidInDefaultCurrency,
                        CurrencyId = item.CurrencyId,
                        CurrencyCode = item.CurrencyCode,
                        VendorName = item.VendorName,
                        DefaultVendorName = item.DefaultVendorName
                    };
                    glList.Add(remainder);
                }
            }

            return glList;
        }
        
        /// <summary>
        /// func must return a task that has already been started, because this method only waits on
        /// it. An unsuccessful response contributes no rows and raises no error.
        /// </summary>
        private IEnumerable<GlPurchasesAndPaymentsReportInformation> GetPayments(Func<Task<GetGeneralLedgerPaymentsResponse>> func)
        {
            var glList = new List<GlPurchasesAndPaymentsReportInformation>();

            var results = func.Invoke();

            try
            {
                // Wait rethrows a service failure as an AggregateException, which propagates to
                // the caller's Wait in GetReportInformation.
                results.Wait();
            }
            catch (AggregateException)
            {
                throw;
            }

            var response = results.Result;

            if (response.Success)
            {
                foreach (var item in response.ReportInformationList)
                {
                    glList.Add(item);
                }
            }

            return glList;
        }
        
        /// <summary>
        /// Fetches page 1, then pages 2 through TotalPages. isAdjustment chooses between the
        /// purchase and purchase-adjustment operations for every page. Pages whose response is
        /// unsuccessful add nothing, but paging continues.
        /// </summary>
        private IEnumerable<GlPurchasesAndPaymentsReportInformation> GetPurchases(bool isAdjustment)
        {
            short page = 1;
            // ConcurrentBag does not promise insertion order, so rows can come back in a different
            // order from the pages.
            var glList = new ConcurrentBag<GlPurchasesAndPaymentsReportInformation>();

            var firstPageRequest = isAdjustment ? GetGeneralLedgerPurchaseAdjustments(page) : GetGeneralLedgerPurchases(page);

            try
            {
                firstPageRequest.Wait();
            }
            catch (AggregateException ex)
            {
                // Each failure is logged before the AggregateException is rethrown unchanged.
                foreach (var innerException in ex.InnerExceptions)
                {
                    LoggingMediator.Log(innerException, LogEventType.Exception);
                }
                throw;
            }

            var response = firstPageRequest.Result;

            if (response.Success)
            {
                foreach (var item in response.ReportInformationList)
                {
                    glList.Add(item);
                }
            }

            // TotalPages is read even when the first response was unsuccessful.
            var numberOfPages = response.TotalPages;
            LoggingMediator.Log("Total pages: " + numberOfPages, LogEventType.Information);

            try
            {
                // page starts at 1. With TotalPages 3, the loop fetches page 2 (1 <= 2), then page
                // 3 (2 <= 2), and stops at 3. TotalPages of 0 or 1 fetches nothing more.
                while (page <= numberOfPages - 1) //-1 skip first page already added above
                {
                    // The pre-increment advances page before the request is made, which is what
                    // moves the loop condition forward.
                    var nextRequest = !isAdjustment ? GetGeneralLedgerPurchases(++page) : GetGeneralLedgerPurchaseAdjustments(++page);
                    nextRequest.Wait();
                    var result = nextRequest.Result;

                    if (result.Success)
                    {
                        foreach (var item in result.ReportInformationList)
                        {
                            glList.Add(item);
                        }
                    }
                }
            }
            catch (AggregateException ex)
            {
                // Failures from later pages are flattened, then logged one by one before being
                // rethrown.
                foreach (var innerException in ex.Flatten().InnerExceptions)
                {
                    LoggingMediator.Log(innerException, LogEventType.Exception);
                }
                throw ex.Flatten();
            }

            return glList;
        }

        /// <summary>
        /// Starts the service call for one page of purchases on a new task. The page number is
        /// passed as the task's state object, and the cast back to short succeeds because a boxed
        /// short is passed.
        /// </summary>
        private Task<GetGeneralLedgerPurchasesResponse> GetGeneralLedgerPurchases(short page)
        {
            var currentPage = page;
            var result = Task.Factory.StartNew(p => 
            {
                // Each request gets its own new list built from the cloned parameters rather than
                // the Args list object.
                var request = new GetGeneralLedgerPurchasesRequest
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultScaleWeight = YardOptions.DefaultScaleWeight,
                    DefaultCurrencyId = YardOptions.CurrencyId,
                    Page = (short)p,
                    Take = 3000 //3000 should be enough loop with 1 page
                };
                // This resolves to the static overload taking a request, not to this method,
                // because the argument type differs.
                return GetGeneralLedgerPurchases(request);
            }, currentPage);

            return result;
        }
          
        /// <summary>
        /// Same as GetGeneralLedgerPurchases(short), but calls the purchase-adjustment operation
        /// with an identical request shape.
        /// </summary>
        private Task<GetGeneralLedgerPurchasesResponse> GetGeneralLedgerPurchaseAdjustments(short page)
        {
            var currentPage = page;
            var result = Task.Factory.StartNew(p =>
            {
                var request = new GetGeneralLedgerPurchasesRequest
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultScaleWeight = YardOptions.DefaultScaleWeight,
                    DefaultCurrencyId = YardOptions.CurrencyId,
                    Page = (short)p,
                    Take = 3000 //3000 should be enough loop with 1 page
                };
                return GetGeneralLedgerPurchaseAdjustments(request);
            }, currentPage);

            return result;
        }

        /// <summary>
        /// Each payment loader starts its service call on a new task and returns it already
        /// running, as GetPayments expects. Only the request type and the operation called differ
        /// between the five loaders.
        /// </summary>
        private Task<GetGeneralLedgerPaymentsResponse> GetCashPaymentsAsync()
        {
            var result = Task.Factory.StartNew<GetGeneralLedgerPaymentsResponse>(() =>
            {
                // Payment requests carry the parameters and the default currency, but no scale
                // weight or paging.
                var request = new GetCashPaymentsRequest()
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultCurrencyId = YardOptions.CurrencyId
                };

                return GetCashPayments(request);
            });

            return result;
        }

        /// <summary>
        /// The remainder amounts on these rows feed the extra cash payment rows built in
        /// GetTruncatedAndRemainder.
        /// </summary>
        private Task<GetGeneralLedgerPaymentsResponse> GetEzCashPaymentsAsync()
        {
            var result = Task.Factory.StartNew<GetGeneralLedgerPaymentsResponse>(() =>
            {
                var request = new GetEzCashPaymentsRequest()
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultCurrencyId = YardOptions.CurrencyId
                };

                return GetEzCashPayments(request);
            });

            return result;
        }

        private Task<GetGeneralLedgerPaymentsResponse> GetWriteOffPaymentsAsync()
        {
            var result = Task.Factory.StartNew<GetGeneralLedgerPaymentsResponse>(() =>
            {
                var request = new GetWriteOffPaymentsRequest()
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultCurrencyId = YardOptions.CurrencyId
                };

                return GetWriteOffPayments(request);
            });

            return result;
        }

        private Task<GetGeneralLedgerPaymentsResponse> GetCreditCardPaymentsAsync()
        {
            var result = Task.Factory.StartNew<GetGeneralLedgerPaymentsResponse>(() =>
            {
                var request = new GetCreditCardPaymentsRequest()
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultCurrencyId = YardOptions.CurrencyId
                };

                return GetCreditCardPayments(request);
            });

            return result;
        }

        private Task<GetGeneralLedgerPaymentsResponse> GetCheckPaymentsAsync()
        {
            var result = Task.Factory.StartNew<GetGeneralLedgerPaymentsResponse>(() =>
            {
                var request = new GetCheckPaymentsRequest()
                {
                    Parameters = Args.ReportParameterInformationList.Clone().ToList(),
                    DefaultCurrencyId = YardOptions.CurrencyId
                };

                return GetCheckPayments(request);
            });

            return result;
        }


        /// <summary>
        /// Each static wrapper makes one call through a new ServiceHelper. The as cast turns a
        /// result of another type into null, and null is replaced by
        /// ServiceHelper.PopulateNullResponse, so callers always get a response object back.
        /// </summary>
        private static GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchases(GetGeneralLedgerPurchasesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGeneralLedgerPurchases(request)) as GetGeneralLedgerPurchasesResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerPurchasesResponse>();
            return response;
        }

        private static GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchaseAdjustments(GetGeneralLedgerPurchasesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGeneralLedgerPurchaseAdjustments(request)) as GetGeneralLedgerPurchasesResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerPurchasesResponse>();
            return response;
        }

        /// <summary>
        /// The wrappers for payment types return specific response types. They must convert to
        /// GetGeneralLedgerPaymentsResponse for the task lambdas above to compile.
        /// </summary>
        private static GetCashPaymentsResponse GetCashPayments(GetCashPaymentsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCashPayments(request)) as GetCashPaymentsResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetCashPaymentsResponse>();
            return response;
        }

        private static GetEzCashPaymentsResponse GetEzCashPayments(GetEzCashPaymentsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetEzCashPayments(request)) as GetEzCashPaymentsResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetEzCashPaymentsResponse>();
            return response;
        }

        private static GetWriteOffPaymentsResponse GetWriteOffPayments(GetWriteOffPaymentsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetWriteOffPayments(request)) as GetWriteOffPaymentsResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetWriteOffPaymentsResponse>();
            return response;
        }

        private static GetCreditCardPaymentsResponse GetCreditCardPayments(GetCreditCardPaymentsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCreditCardPayments(request)) as GetCreditCardPaymentsResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetCreditCardPaymentsResponse>();
            return response;
        }

        private static GetCheckPaymentsResponse GetCheckPayments(GetCheckPaymentsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCheckPayments(request)) as GetCheckPaymentsResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetCheckPaymentsResponse>();
            return response;
        }


    }
}
