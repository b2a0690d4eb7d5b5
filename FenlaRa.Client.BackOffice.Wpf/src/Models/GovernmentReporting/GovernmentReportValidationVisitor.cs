/*
 * Requests government-report validation results for a ticket line item, a ticket head or a
 * customer edit model, and writes them back onto that model. Each Visit overload sends an
 * asynchronous repository request keyed by a validation type and the model's Id, marks the model
 * as validating, and supplies a success callback and a failure callback. The success handlers
 * reduce the returned list to an overall result type through GetResultType, store a fresh
 * collection holding only the non-valid results, then clear the busy flag. Only the customer path
 * raises ValidationComplete afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    /// <summary>
    /// Apart from the injected repository and the ValidationComplete subscribers, the instance
    /// keeps no state, so one visitor can serve any number of models; each visit's outcome lives
    /// only on the visited model.
    /// </summary>
    public class GovernmentReportValidationVisitor : IGovernmentReportValidationVisitor
    {
        private readonly IGovernmentReportValidationRepository _repository;

        /// <summary>
        /// Raised when validation completes.
        /// </summary>
        public EventHandler ValidationComplete;

        /// <summary>
        /// The repository is stored as given and every Visit call goes through it, so it must be
        /// non-null before any visit.
        /// </summary>
        public GovernmentReportValidationVisitor(IGovernmentReportValidationRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Accepts the specified ticket item.
        /// </summary>
        /// <param name="ticketItem">The ticket item.</param>
        public void Visit(LineItemDataViewModel ticketItem)
        {
            // The request pairs the TicketItem validation type with the line item's Id. The first
            // lambda handles a successful response. The second logs the failure text at
            // Information level and clears the busy flag, so the item does not stay marked as
            // validating.
            _repository.GetGovernmentReportValidationResultsAsync(new GetGovernmentReportValidationResultsRequest { Type = GovernmentReportValidationType.TicketItem, RefId = ticketItem.Id },
                     response => HandleTicketItemValidationResultsResponse(ticketItem, response),
                     response =>
                     {
                         LoggingMediator.Log(response.FailureInformation, LogEventType.Information);
                         ticketItem.IsValidating = false;

                     });
            // The busy flag is set after the request is issued. The failure callback clears it,
            // and so does a success response that casts to the expected type.
            ticketItem.IsValidating = true;
        }

        /// <summary>
        /// Accepts the specified ticket head.
        /// </summary>
        /// <param name="ticketHead">The ticket head.</param>
        public void Visit(TicketDataViewModel ticketHead)
        {
            // Same flow as the line-item overload, using the TicketHead validation type and the
            // head's Id.
            _repository.GetGovernmentReportValidationResultsAsync(new GetGovernmentReportValidationResultsRequest { Type = GovernmentReportValidationType.TicketHead, RefId = ticketHead.Id },
                    response => HandleTicketHeadValidationResultsResponse(ticketHead, response),
                    response =>
                     {
                         LoggingMediator.Log(response.FailureInformation, LogEventType.Information);
                         ticketHead.IsValidating = false;

                     });
            ticketHead.IsValidating = true;
        }

        public void Visit(CustomerEditViewModel customer)
        {
            // Same flow again, with the Customer type. Unlike the ticket overloads, a successful
            // response here also raises ValidationComplete.
            _repository.GetGovernmentReportValidationResultsAsync(new GetGovernmentReportValidationResultsRequest { Type = GovernmentReportValidationType.Customer, RefId = customer.Id },
                    response => HandleCustomerValidationResultsResponse(customer, response),
                    response =>
                    {
                        LoggingMediator.Log(response.FailureInformation, LogEventType.Information);
                        customer.IsValidating = false;

                    });
            customer.IsValidating = true;
        }

        /// <summary>
        /// Runs as the success callback. If the response is not a
        /// GetGovernmentReportValidationResultsResponse, it returns at once and leaves the model
        /// untouched, including its busy flag.
        /// </summary>
        private void HandleTicketItemValidationResultsResponse(LineItemDataViewModel ticketItem, BaseResponse response)
        {
            var repsonse = response as GetGovernmentReportValidationResultsResponse;
            if (repsonse == null)
                return;

            // The overall type is computed from the full list, including Valid entries, before
            // those entries are filtered out below.
            ticketItem.GovernmentReportValidationResultType = GetResultType(repsonse.ResultCollection);

            // Only non-valid results are kept for display, sorted by ascending ResultType value.
            // For example, two Valid results and one Invalid result yield a one-item list.
            var results = repsonse.ResultCollection.Where(r => r.ResultType != GovernmentReportValidationResultType.Valid).OrderBy(r=>r.ResultType).ToList();

            // A new collection replaces the old one on every response instead of being cleared, so
            // results from an earlier validation are dropped and the property receives a new
            // instance.
            ticketItem.GovernmentReportValidationResultCollection = new ObservableCollection<GovernmentReportValidationResultModel>();
            foreach (var result in results)
            {
                // ConvertToType builds a GovernmentReportValidationResultModel from each result
                // information object.
                var model =
                    result.ConvertToType<GovernmentReportValidationResultInformation, GovernmentReportValidationResultModel>();

                ticketItem.GovernmentReportValidationResultCollection.Add(model);
            }

            // The flag is cleared last, after the type and the collection are in place.
            ticketItem.IsValidating = false;

        }

        /// <summary>
        /// Mirrors the line-item handler, but for a ticket head.
        /// </summary>
        private void HandleTicketHeadValidationResultsResponse(TicketDataViewModel ticketHead, BaseResponse response)
        {
            var repsonse = response as GetGovernmentReportValidationResultsResponse;
            if (repsonse == null)
                return;

            ticketHead.GovernmentReportValidationResultType = GetResultType(repsonse.ResultCollection);

            var results = repsonse.ResultCollection.Where(r => r.ResultType != GovernmentReportValidationResultType.Valid).OrderBy(r=>r.ResultType).ToList();

            ticketHead.GovernmentReportValidationResultCollection = new ObservableCollection<GovernmentReportValidationResultModel>();
            foreach (var result in results)
            {
                var model =
                    result.ConvertToType<GovernmentReportValidationResultInformation, GovernmentReportValidationResultModel>();

                ticketHead.GovernmentReportValidationResultCollection.Add(model);

            }

            ticketHead.IsValidating = false;
        }

        /// <summary>
        /// Mirrors the two ticket handlers, then also notifies ValidationComplete subscribers.
        /// </summary>
        private void HandleCustomerValidationResultsResponse(CustomerEditViewModel customer, BaseResponse response)
        {
            var repsonse = response as GetGovernmentReportValidationResultsResponse;
            if (repsonse == null)
                return;

            customer.GovernmentReportValidationResultType = GetResultType(repsonse.ResultCollection);

            var results = repsonse.ResultCollection.Where(r => r.ResultType != GovernmentReportValidationResultType.Valid).OrderBy(r=>r.ResultType).ToList();

            customer.GovernmentReportValidationResultCollection = new ObservableCollection<GovernmentReportValidationResultModel>();
            foreach (var result in results)
            {
                var model =
                    result.ConvertToType<GovernmentReportValidationResultInformation, GovernmentReportValidationResultModel>();

                customer.GovernmentReportValidationResultCollection.Add(model);
            }

            customer.IsValidating = false;

            // For a customer whose BuyFrom is false, the busy flag stays cleared as well.
            if (!customer.BuyFrom)
            {
                customer.IsValidating = false;
            }

            // The field is null when nothing has subscribed, hence the check. The raw response is
            // passed as the sender, and the event fires only when the cast above succeeded.
            if (ValidationComplete != null)
                ValidationComplete(response, new EventArgs());
        }

        /// <summary>
        /// Reduces a result list to one type by precedence: any Invalid wins, otherwise any
        /// InvalidButNotRequired, otherwise Valid, which is also the answer for an empty list.
        /// Example: [Valid, InvalidButNotRequired, Invalid] gives Invalid, and [Valid,
        /// InvalidButNotRequired] gives InvalidButNotRequired.
        /// </summary>
        private GovernmentReportValidationResultType GetResultType(System.Collections.Generic.List<GovernmentReportValidationResultInformation> resultCollection)
        {
            var result = GovernmentReportValidationResultType.Valid;


            if (resultCollection.Any(r => r.ResultType == GovernmentReportValidationResultType.Invalid))
            {
                result = GovernmentReportValidationResultType.Invalid;
            }
            else if (resultCollection.Any(r => r.ResultType == GovernmentReportValidationResultType.InvalidButNotRequired))
            {
                result = GovernmentReportValidationResultType.InvalidButNotRequired;
            }

            return result;
        }
    }
}
