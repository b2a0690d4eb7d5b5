/*
 * Asks for check number information for a set of yards; the matching response returns one entry
 * per yard.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCheckNumbersForPosiPayRequest : BaseRequest
    {
        public GetCheckNumbersForPosiPayRequest()
        {
            // The list starts empty; unlike most requests here, YardIds is not marked as required.
            YardIds = new List<Guid>();
        }

        /// <summary>
        /// YardId collection of Yards the User is assigned
        /// </summary>
        [DataMember]
        public List<Guid> YardIds { get; set; }
    }
}
