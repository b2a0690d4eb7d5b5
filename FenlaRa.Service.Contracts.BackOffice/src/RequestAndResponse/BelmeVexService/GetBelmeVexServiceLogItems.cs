/*
 * Asks for the item entries of one log, chosen by LogId, and returns them as a list of log-item
 * information objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService
{
    public class GetBelmeVexServiceLogItemsRequest : BaseRequest
    {
        public GetBelmeVexServiceLogItemsRequest()
        {
            // Until a caller sets it, LogId is Guid.Empty, which still counts as present for the
            // required-member check.
            LogId = Guid.Empty;
        }

        /// <summary>
        /// LogId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid LogId { get; set; }
    }

    public class GetBelmeVexServiceLogItemsResponse : BaseResponse
    {
        public GetBelmeVexServiceLogItemsResponse()
        {
            // Starts empty rather than null, so a reply with no items can be enumerated without a
            // null check.
            LogItems = new List<Information.BelmeVexService.BelmeVexServiceLogItemInformation>();
        }

        /// <summary>
        /// LogItems
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Information.BelmeVexService.BelmeVexServiceLogItemInformation> LogItems { get; set; }
    }
}
