/*
 * Three validation calls that return nothing and hand a BaseResponse to callbacks instead. On
 * each, processor defaults to null and isPartOfGroupRun to false.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface IGovernmentReportValidationRepository
    {
        /// <summary>
        /// onError may be omitted; only the request and onComplete are required.
        /// </summary>
        void GetGovernmentReportValidationResultsAsync(GetGovernmentReportValidationResultsRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);

        /// <summary>
        /// Same parameter shape as the results call: onComplete is required and onError defaults to
        /// null.
        /// </summary>
        void UpdateGovernmentReportValidationValue(UpdateGovernmentReportValidationValueRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);

        /// <summary>
        /// Both callbacks default to null here, so a call may pass only the request.
        /// </summary>
        void RemoveGovernmentReportInvalidRequiredFieldLogs(RemoveGovernmentReportInvalidRequiredFieldLogsRequest request, Action<BaseResponse> onComplete = null, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
    }
}
