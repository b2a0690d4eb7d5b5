/*
 * Four ticket calls that deliver a BaseResponse to callbacks instead of returning data; processor
 * and isPartOfGroupRun are optional on each.
 */
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ITicketRepository
    {
        /// <summary>
        /// onError is required here and in GetTicketHeadAsync.
        /// </summary>
        void GetTicketItemCollectionAsync(GetTicketItemCollectionRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
        void GetTicketHeadAsync(GetTicketHeadRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
        /// <summary>
        /// onError defaults to null here and in UpdateTicketHeadVehicle, so these calls may pass
        /// only the request and onComplete.
        /// </summary>
        void GetTicketsWithValidationStatusByDateRange(GetTicketsWithValidationStatusByDateRangeRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
        void UpdateTicketHeadVehicle(UpdateTicketHeadVehicleRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
    }
}
