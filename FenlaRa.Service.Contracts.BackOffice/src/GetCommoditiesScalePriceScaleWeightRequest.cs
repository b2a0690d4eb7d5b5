/*
 * Request/response pair that sends one Guid Id and receives a list of scale weight entries.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ScaleWeightsListRequest : BaseRequest
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        public ScaleWeightsListRequest()
            : base()
        {
            // Id starts as Guid.Empty. The response list starts empty, so neither value is null on
            // objects built in code, though DataContractSerializer skips these constructors on
            // deserialization.
            Id = Guid.Empty;
        }
    }

    [DataContract]
    public class ScaleWeightsListResponse : BaseResponse
    {
        [DataMember(IsRequired = true)]
        public List<ScaleWeightsInformation> ScaleWeightsList { get; set; }

        public ScaleWeightsListResponse()
            : base()
        {
            ScaleWeightsList = new List<ScaleWeightsInformation>();
        }
    }
}
