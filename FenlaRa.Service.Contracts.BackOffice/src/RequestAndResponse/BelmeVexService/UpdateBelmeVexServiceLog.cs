/*
 * Sends a log header and its list of log items for an update. The response carries nothing beyond
 * its base.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService
{
    public class UpdateBelmeVexServiceLogRequest : BaseRequest
    {
        public UpdateBelmeVexServiceLogRequest()
        {
            // Log and LogItems begin as new, empty objects, so callers can set fields and append
            // items directly.
            Log = new BelmeVexServiceLogInformation();
            LogItems = new List<Information.BelmeVexService.BelmeVexServiceLogItemInformation>();
        }

        /// <summary>
        /// Log
        /// </summary>
        [DataMember(IsRequired = true)]
        public BelmeVexServiceLogInformation Log { get; set; }
        /// <summary>
        /// LogItems
        /// </summary>
        public List<Information.BelmeVexService.BelmeVexServiceLogItemInformation> LogItems { get; set; }

    }

    public class UpdateBelmeVexServiceLogResponse : BaseResponse
    {
    }
}
