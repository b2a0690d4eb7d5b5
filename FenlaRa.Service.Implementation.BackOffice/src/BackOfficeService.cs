using System;
using System.Runtime.CompilerServices;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    /// <summary>
    /// The implementation of IBackOfficeService that the client calls in process (ServiceClient:IBackOfficeService
    /// in its App.config). One file a top-level region of the interface.
    /// </summary>
    public partial class BackOfficeService : IBackOfficeService
    {
        /// <summary>
        /// Runs one operation as SecurityService does: on the context that an in-process caller shares through
        /// the request (BaseRequest.Context), else on a FenlaRaEntities of its own; an exception is logged and
        /// answered with a failed response.
        /// </summary>
        private static TResponse Run<TResponse>(BaseRequest request, Func<FenlaRaEntities, TResponse> work, [CallerMemberName] string operation = null)
            where TResponse : BaseResponse, new()
        {
            try
            {
                if (request != null && request.Context != null) return work(request.Context);
                using (var context = new FenlaRaEntities())
                {
                    return work(context);
                }
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new TResponse { Success = false, FailureInformation = "Could not call " + operation };
            }
        }
    }
}
