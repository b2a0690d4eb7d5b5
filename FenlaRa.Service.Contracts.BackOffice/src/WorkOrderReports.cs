/*
 * Contract pair for fetching shipments by a list of ids: the request carries ShipmentIdList, and
 * the response returns ShipmentHeadInformation entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByIdListRequest : BaseRequest
    {
        public GetShipmentsByIdListRequest()
        {
            // Starts empty rather than null, and the response list below does the same.
            ShipmentIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> ShipmentIdList { get; set; }
    }

    public class GetShipmentsByIdListResponse : BaseResponse
    {
        public GetShipmentsByIdListResponse()
        {
            ShipmentHeadInformationList = new List<ShipmentHeadInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ShipmentHeadInformation> ShipmentHeadInformationList { get; set; }
    }
}
