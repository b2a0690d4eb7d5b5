/*
 * Sends the back-office check of whether a Jpegger yard id is already used through a
 * RepositoryProcessor; the response reaches the caller's callbacks instead of being returned.
 */
using System;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    public class JpeggerSettingsRepository : 
        IJpeggerSettingsRepository
    {
        private readonly RepositoryProcessor _processor;

        /// <summary>
        /// The processor has no default value here, but null is still accepted and replaced by a
        /// processor with no view model.
        /// </summary>
        public JpeggerSettingsRepository(RepositoryProcessor processor)
        {
            _processor = processor ?? new RepositoryProcessor(null);
        }

        public void GetIsJpeggerYardIdUsedAsync(
            GetIsJpeggerYardIdUsedRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => GetIsJpeggerYardIdUsed(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }

        private static GetIsJpeggerYardIdUsedResponse GetIsJpeggerYardIdUsed(
            GetIsJpeggerYardIdUsedRequest request)
        {
            // A null or wrongly typed result is replaced by the response from
            // PopulateNullResponse, so the processor always receives a response object to pass on.
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetIsJpeggerYardIdUsed(request)) as GetIsJpeggerYardIdUsedResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<GetIsJpeggerYardIdUsedResponse>();

            return response;
        }
    }
}
