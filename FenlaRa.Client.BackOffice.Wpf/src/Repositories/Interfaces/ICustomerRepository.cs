/*
 * Two customer calls that return nothing and hand a BaseResponse to onComplete or onError instead.
 * Both callbacks are required, while processor and isPartOfGroupRun are optional.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ICustomerRepository
    {
        void GetBasicCustomerInformation(GetBasicCustomerInformationRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
        void GetIdentificationFullImage(Service.Contracts.BackOffice.GetIdentificationFullImageRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
    }
}
