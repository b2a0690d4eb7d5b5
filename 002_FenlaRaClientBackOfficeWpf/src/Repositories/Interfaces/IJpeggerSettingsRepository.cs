using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    interface IJpeggerSettingsRepository
    {
        void GetIsJpeggerYardIdUsedAsync(GetIsJpeggerYardIdUsedRequest request, Action<BaseResponse> onComplete = null, Action<BaseResponse> onError = null, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
    }
}
