/*
 * One callback-based call for user-defined list values; only the request and onComplete must be
 * supplied.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface IUserDefinedListRepository
    {
        void GetUserDefinedListValueCollection(GetUserDefinedListValueCollectionRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
    }
}
