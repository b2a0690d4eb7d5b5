/*
 * Wraps each customer call to the back-office service in a function and hands it, with the success
 * and error callbacks, to a RepositoryProcessor, which queues and runs it. A caller may pass its
 * own processor for one call, for instance to gather several calls into a group run; otherwise the
 * repository's own processor is used.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    /// <summary>
    /// Queues customer calls to the back-office service through a RepositoryProcessor.
    /// </summary>
    public class CustomerRepository : ICustomerRepository
    {
        private readonly RepositoryProcessor _processor;

        public CustomerRepository(RepositoryProcessor processor = null)
        {
            // Without a supplied processor the repository builds its own, so _processor is never
            // null and every call has a processor to queue on.
            _processor = processor ?? new RepositoryProcessor(null);
        }

        /// <summary>
        /// A service reply that is null, or is not a GetBasicCustomerInformationResponse, is
        /// replaced by the response PopulateNullResponse builds.
        /// </summary>
        public void GetBasicCustomerInformation(
            GetBasicCustomerInformationRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicCustomerInformation(request)) as GetBasicCustomerInformationResponse
                      ?? ServiceHelper.PopulateNullResponse<GetBasicCustomerInformationResponse>(),
                onComplete,
                onError,
                isPartOfGroupRun);
        }

        /// <summary>
        /// Same pattern as GetBasicCustomerInformation, for the full identification image.
        /// </summary>
        public void GetIdentificationFullImage(
            GetIdentificationFullImageRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => new ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFullImage(request)) as GetIdentificationFullImageResponse
                      ?? ServiceHelper.PopulateNullResponse<GetIdentificationFullImageResponse>(),
                onComplete,
                onError,
                isPartOfGroupRun);
        }
    }
}
