/*
 * Exposes four back-office ticket operations: reading ticket items, reading a ticket head, reading
 * tickets with their validation status over a date range, and updating a ticket head's vehicle.
 * Each callback method wraps its service call in a lambda and gives it to the per-call processor
 * or, failing that, to the instance's own. The processor runs the call now or queues it for a
 * group run. GetTicketItemCollection and GetTicketHead are also public, so a caller can make those
 * two calls directly and get the response back. Each service call uses PopulateNullResponse's
 * response in place of a null or wrongly typed result.
 */
using System;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    public class TicketRepository : ITicketRepository
    {
        private readonly RepositoryProcessor _processor;

        /// <summary>
        /// A missing processor is replaced by one built with a null view model, so every call still
        /// has a processor to run on.
        /// </summary>
        public TicketRepository(RepositoryProcessor processor = null)
        {
            _processor = processor ?? new RepositoryProcessor(null);
        }
        /// <summary>
        /// The lambda calls the public synchronous GetTicketItemCollection, so the direct and
        /// callback paths send the same request.
        /// </summary>
        public void GetTicketItemCollectionAsync(
            GetTicketItemCollectionRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => GetTicketItemCollection(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }
        public void GetTicketHeadAsync(
            GetTicketHeadRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => GetTicketHead(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }
        /// <summary>
        /// Shares its name with the private one-argument method; the lambda binds to that overload,
        /// not back to this one.
        /// </summary>
        public void GetTicketsWithValidationStatusByDateRange(
            GetTicketsWithValidationStatusByDateRangeRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => GetTicketsWithValidationStatusByDateRange(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }
        /// <summary>
        /// Same overload pairing as above: the queued lambda calls the private
        /// UpdateTicketHeadVehicle that takes only the request.
        /// </summary>
        public void UpdateTicketHeadVehicle(
            UpdateTicketHeadVehicleRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => UpdateTicketHeadVehicle(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }

        private static UpdateTicketHeadVehicleResponse UpdateTicketHeadVehicle(
            UpdateTicketHeadVehicleRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.UpdateTicketHeadVehicle(request)) as UpdateTicketHeadVehicleResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<UpdateTicketHeadVehicleResponse>();

            return response;
        }

        private static GetTicketsWithValidationStatusByDateRangeResponse GetTicketsWithValidationStatusByDateRange(
            GetTicketsWithValidationStatusByDateRangeRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetTicketsWithValidationStatusByDateRange(request)) as GetTicketsWithValidationStatusByDateRangeResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<GetTicketsWithValidationStatusByDateRangeResponse>();

            return response;
        } 

        /// <summary>
        /// Returns only after the service call completes, on the caller's thread; the callback
        /// variant above queues this same method instead.
        /// </summary>
        public GetTicketItemCollectionResponse GetTicketItemCollection(GetTicketItemCollectionRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetTicketItemCollection(request)) as GetTicketItemCollectionResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<GetTicketItemCollectionResponse>();

            return response;
        }
        public GetTicketHeadResponse GetTicketHead(GetTicketHeadRequest request)
        {
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetTicketHead(request)) as GetTicketHeadResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<GetTicketHeadResponse>();

            return response;
        }

    }
}
