/*
 * Sends one log header together with its list of log items to be saved. The response adds nothing
 * to its base.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService
{
    public class SaveBelmeVexServiceLogRequest : BaseRequest
    {
        public SaveBelmeVexServiceLogRequest()
        {
            // Both members start as new, empty objects, so a caller can fill Log and append to
            // LogItems without creating either one first.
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

    public class SaveBelmeVexServiceLogResponse : BaseResponse
    {
    }
}
