/*
 * Requests a collection of user-defined list values from the back-office service through a
 * RepositoryProcessor and hands the response to the caller's callbacks.
 */
using System;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    public class UserDefinedListRepository :
        IUserDefinedListRepository
    {
        private readonly RepositoryProcessor _processor;

        public UserDefinedListRepository(RepositoryProcessor processor)
        {
            _processor = processor ?? new RepositoryProcessor(null);
        }

        /// <summary>
        /// Returns nothing despite having no Async suffix; the lambda binds to the private
        /// one-argument overload, and the processor runs it now or, for a group run, at its next
        /// Process.
        /// </summary>
        public void GetUserDefinedListValueCollection(
            GetUserDefinedListValueCollectionRequest request,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            RepositoryProcessor processor = null,
            bool isPartOfGroupRun = false)
        {
            (processor ?? _processor).AddProcess(
                () => GetUserDefinedListValueCollection(request),
                onComplete,
                onError,
                isPartOfGroupRun);
        }

        private static GetUserDefinedListValueCollectionResponse GetUserDefinedListValueCollection(
            GetUserDefinedListValueCollectionRequest request)
        {
            // The as cast and ?? replace a null or wrongly typed service result with the response
            // from PopulateNullResponse.
            var response = new Classes.ServiceHelper().Call<IBackOfficeService>(
                service => service.GetUserDefinedListValueCollection(request)) as GetUserDefinedListValueCollectionResponse
                ?? Classes.ServiceHelper.PopulateNullResponse<GetUserDefinedListValueCollectionResponse>();

            return response;
        }
    }
}
