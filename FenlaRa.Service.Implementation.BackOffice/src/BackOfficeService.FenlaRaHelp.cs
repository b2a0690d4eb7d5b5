/*
 * Looks up the help topic linked to a view model name and reports failure when there is none.
 */
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region FenlaRaHelp
        public GetFenlaRaHelpTopicResponse GetFenlaRaHelpTopic(GetFenlaRaHelpTopicRequest request)
        {
            return Run(request, context =>
            {
                // With no OrderBy, the row taken when several match is not fixed. A missing row
                // and a null topic both lead to the failure below.
                var topic = context.FenlaRaHelpViewModelXLinks.Where(h => h.ViewModel == request.ViewModel).Select(h => h.Topic).FirstOrDefault();
                if (topic == null) return new GetFenlaRaHelpTopicResponse { FailureInformation = "No help topic for " + request.ViewModel };
                return new GetFenlaRaHelpTopicResponse { Success = true, Topic = topic };
            });
        }
        #endregion
    }
}
