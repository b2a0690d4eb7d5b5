/*
 * Prints a customer's scale purchase ticket in two runs: one with prices and one without.
 * Construction reads the report id from ComputerSettings and fills a queue with two steps. Each
 * step pairs a service call, which asks how many copies of that variant to print, with a handler
 * that prints that many. PrintNext must be called to start the chain; it runs one step through
 * AsyncWorker and moves on to the next step only after a successful response. Each print fills the
 * "arepricesincluded" and "numberprintcopies" parameters before printing the report by its id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class CustomerScaleTicket
    {
        private Guid _customerId;
        /// <summary>
        /// Parameters passed in by the caller; each print works on a Clone() of this list rather
        /// than on the list itself.
        /// </summary>
        private List<ReportParameterViewModel> _parameters; 
        private Guid _reportId;

        /// <summary>
        /// BuildPrintActionQueue replaces this queue with the two steps again, so both variants can
        /// be printed once more.
        /// </summary>
        public Queue<AsyncProcessInformation> LoadActionQueue { get; set; }

        public CustomerScaleTicket(Guid customerId, List<ReportParameterViewModel> parameters)
        {
            _customerId = customerId;
            _parameters = parameters;

            Initialize();
        }

        private void Initialize()
        {
            var reportId = ComputerSettings.ScalePurchaseTicketReportId;
            // A missing report id stops construction here, so an instance always has a report to
            // print.
            if (reportId == null)
            {
                throw new Exception("Invalid report Id supplied.");
            }

            _reportId = reportId.Value;

            BuildPrintActionQueue();
        }

        public void BuildPrintActionQueue()
        {
            LoadActionQueue = new Queue<AsyncProcessInformation>();
            // The queue is first-in, first-out, so the with-prices copies are fetched and printed
            // before the without-prices ones.
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetCopiesWithPrice, PrintCopiesWithPrice, null));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetCopiesWithoutPrice, PrintCopiesWithoutPrice, null));
        }

        public void PrintNext()
        {
            // An empty queue ends the chain.
            if (!LoadActionQueue.Any()) return;

            var queuedItem = LoadActionQueue.Dequeue();

            AsyncWorker.Execute(queuedItem.AsyncAction, response =>
            {
                // On a failed response the handler is skipped and PrintNext is not called again.
                // The chain stops, and any steps still queued stay in the queue.
                if (response.Success)
                {
                    queuedItem.OnCompleteAction(response);
                    PrintNext();
                }
            });
        }

        private void Prepare(List<ReportParameterViewModel> parameters, bool isWithPrices, int copies)
        {
            SetPricesParameter(parameters, isWithPrices);
            SetCopiesParameter(parameters, copies);
        }

        private void SetPricesParameter(IEnumerable<ReportParameterViewModel> parameters, bool isWithPrices)
        {
            // The name is lowercased before comparing, so any casing of the name matches, and the
            // first match wins. A missing parameter throws, and the print for that step does not
            // happen.
            var iswWithPriceParameter = parameters.FirstOrDefault(p => p.ParameterName.ToLowerInvariant() == "arepricesincluded");
            if (iswWithPriceParameter != null)
            {
                iswWithPriceParameter.BoolValue = isWithPrices;
                return;
            }

            throw new Exception("Are prices included parameter not found.");
        }

        private void SetCopiesParameter(IEnumerable<ReportParameterViewModel> parameters, int copies)
        {
            var copiesParameter = parameters.FirstOrDefault(p => p.ParameterName.ToLowerInvariant() == "numberprintcopies");
            if (copiesParameter != null)
            {
                // Invariant culture gives plain digits whatever the locale, e.g. 3 becomes "3".
                copiesParameter.TextValue = copies.ToString(CultureInfo.InvariantCulture);
                return;
            }

            throw new Exception("Copies parameter not found.");
        }

        public BaseResponse GetCopiesWithPrice()
        {
            return GetCustomerScaleTicketPrintCopies(new GetCustomerScaleTicketPrintCopiesRequest { CustomerId = _customerId, IsWithPrices = true });
        }

        public BaseResponse GetCopiesWithoutPrice()
        {
            return GetCustomerScaleTicketPrintCopies(new GetCustomerScaleTicketPrintCopiesRequest { CustomerId = _customerId, IsWithPrices = false });
        }

        public void PrintCopiesWithPrice(BaseResponse response)
        {
            var printCopiesResponse = response as GetCustomerScaleTicketPrintCopiesResponse;

            // The handler ignores a response of another type or one that reports failure.
            if (printCopiesResponse == null || !printCopiesResponse.Success) return;

            Print(true, printCopiesResponse.Copies);
        }

        public void PrintCopiesWithoutPrice(BaseResponse response)
        {
            var printCopiesResponse = response as GetCustomerScaleTicketPrintCopiesResponse;

            if (printCopiesResponse == null || !printCopiesResponse.Success) return;

            Print(false, printCopiesResponse.Copies);
        }

        private void Print(bool withPrice, int copies)
        {
            var parameters = _parameters.Clone().ToList();

            Prepare(parameters, withPrice, copies);

            var reportHelper = new ReportHelper();

            reportHelper.PrintById(_reportId, parameters);
        }

        private static GetCustomerScaleTicketPrintCopiesResponse GetCustomerScaleTicketPrintCopies(GetCustomerScaleTicketPrintCopiesRequest request)
        {
            // If the call gives null or another response type, the result from
            // PopulateNullResponse is returned instead.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerScaleTicketPrintCopies(request)) as GetCustomerScaleTicketPrintCopiesResponse;
            if (result == null)
            {
                result = ServiceHelper.PopulateNullResponse<GetCustomerScaleTicketPrintCopiesResponse>();
            }

            return result;
        }
    }
}
