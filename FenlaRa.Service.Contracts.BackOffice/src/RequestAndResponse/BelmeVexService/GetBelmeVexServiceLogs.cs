/*
 * Requests the logs recorded for one yard and returns them as a list of log information objects.
 * Both members are required when deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService
{
    public class GetBelmeVexServiceLogsRequest : BaseRequest
    {
        public GetBelmeVexServiceLogsRequest()
        {
            // If YardId is never set, the request carries Guid.Empty, which still passes the
            // required check.
            YardId = Guid.Empty;
        }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetBelmeVexServiceLogsResponse : BaseResponse
    {
        public GetBelmeVexServiceLogsResponse()
        {
            // Starts empty, not null, so callers can enumerate Logs directly.
            Logs = new List<BelmeVexServiceLogInformation>();
        }


        /// <summary>
        /// Logs
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<BelmeVexServiceLogInformation> Logs { get; set; }
    }
}
