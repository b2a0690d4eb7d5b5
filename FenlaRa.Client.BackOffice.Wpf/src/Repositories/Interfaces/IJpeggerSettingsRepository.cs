/*
 * Internal, because it has no access modifier, so it is visible only within its assembly. It makes
 * one callback-based query about a Jpegger yard id, and both callbacks are required.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    interface IJpeggerSettingsRepository
    {
        void GetIsJpeggerYardIdUsedAsync(GetIsJpeggerYardIdUsedRequest request, Action<BaseResponse> onComplete, Action<BaseResponse> onError, RepositoryProcessor processor = null, bool isPartOfGroupRun = false);
    }
}
