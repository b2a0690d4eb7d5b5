using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    ///  Request to return held ticket infor by given date
    /// </summary>
    public class GetHeldTicketByDateRequest : BaseRequest
    {
        public GetHeldTicketByDateRequest()
        {
            // GetHeldTicketByDateExtendedRequest derives from this class, so members here are sent
            // by both requests.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
