/*
 * Sends the three government-report validation operations of the back-office service through a
 * RepositoryProcessor. Each public method wraps a private service call in a lambda and passes it,
 * with the caller's completion and error callbacks, to a processor. That is the processor given
 * for that call or, when none is given, the one held by the instance. Depending on
 * isPartOfGroupRun, the processor either starts the call at once or holds it until its Process is
 * called. The private methods make the service call and replace a null or wrongly typed result
 * with the response from PopulateNullResponse.
 */
using System;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    public class GovernmentReportValidationRepository :
        IGovernmentReportValidationRepository
    {
        private readonly RepositoryProcessor _processor;

        /// <summary>
        /// When no processor is given, one is built with no view model, and its group queue then
        /// belongs to this repository alone.
        /// </summary>
        public GovernmentReportValidationRepository(RepositoryProcessor processor = null)
        {
            _processor = processor ?? new RepositoryProcessor(null);
        }

        /// <summary>
        /// Returns nothing; the response reaches the caller only through onComplete or onError,
        /// passed on by the processor.
        /// </summary>
        public void GetGovernmentReportValidationResultsAsync(
            GetGovernmentReportValidationResultsRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => GetGovernmentReportValidationResults(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }
        
        /// <summary>
        /// The lambda binds to the private one-argument overload of the same name, so this is not a
        /// recursive call.
        /// </summary>
        public void UpdateGovernmentReportValidationValue(
            UpdateGovernmentReportValidationValueRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => UpdateGovernmentReportValidationValue(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }
        
        /// <summary>
        /// Passing isPartOfGroupRun as true only queues the call; it runs when Process is called on
        /// the chosen processor.
        /// </summary>
        public void RemoveGovernmentReportInvalidRequiredFieldLogs(
            RemoveGovernmentReportInvalidRequiredFieldLogsRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => RemoveGovernmentReportInvalidRequiredFieldLogs(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }

        /// <summary>
        /// Wraps a single service call; the as cast plus ?? replace a null or wrongly typed result
        /// with the response from PopulateNullResponse.
        /// </summary>
        private static RemoveGovernmentReportInvalidRequiredFieldLogsResponse RemoveGovernmentReportInvalidRequiredFieldLogs(
            RemoveGovernmentReportInvalidRequiredFieldLogsRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.RemoveGovernmentReportInvalidRequiredFieldLogs(request)) as RemoveGovernmentReportInvalidRequiredFieldLogsResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<RemoveGovernmentReportInvalidRequiredFieldLogsResponse>();

            return response;
        }

        private static UpdateGovernmentReportValidationValueResponse UpdateGovernmentReportValidationValue(
            UpdateGovernmentReportValidationValueRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.UpdateGovernmentReportValidationValue(request)) as UpdateGovernmentReportValidationValueResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<UpdateGovernmentReportValidationValueResponse>();

            return response;
        }

        /// <summary>
        /// Unlike the other two, this is an instance method, though it reads no instance state.
        /// </summary>
        private GetGovernmentReportValidationResultsResponse GetGovernmentReportValidationResults(
            GetGovernmentReportValidationResultsRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetGovernmentReportValidationResults(request)) as GetGovernmentReportValidationResultsResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<GetGovernmentReportValidationResultsResponse>();

            return response;
        }
    }
}
