/*
 * Defines messages for reading locations: a list filtered by several yards, a list with row data
 * for one yard, a single location by id, and a row by RowId. The list filters combine an
 * ActiveOnly flag with either a YardIds list or a single YardId. Responses pre-build their lists
 * or LocationInformation, so a newly built response is not null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocationListRequest : BaseRequest
    {
        public GetLocationListRequest()
        {
            YardIds = new List<Guid>();
            // ActiveOnly defaults to false here but to true in GetLocationListWithRowRequest. The
            // two calls therefore differ when a caller leaves the flag unset.
            ActiveOnly = false;
        }

        [DataMember(IsRequired = true)]
        public bool ActiveOnly { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
  
    }

    public class GetLocationListResponse : BaseResponse
    {
        public GetLocationListResponse()
        {
            Locations = new List<LocationListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocationListInformation> Locations { get; set; }
    }

    public class GetLocationListWithRowRequest : BaseRequest
    {
        public GetLocationListWithRowRequest()
        {
            YardId = Guid.Empty;
            // Defaults to true, the opposite of GetLocationListRequest.
            ActiveOnly = true;

        }

        [DataMember(IsRequired = true)]
        public bool ActiveOnly { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetLocationListWithRowResponse : BaseResponse
    {
        public GetLocationListWithRowResponse()
        {
            LocationList = new List<LocationListWithRowInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocationListWithRowInformation> LocationList { get; set; }
    }

    public class GetLocationRequest : BaseRequest
    {
        public GetLocationRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    public class GetLocationResponse : BaseResponse
    {
        public GetLocationResponse()
        {
            // Created up front so Location is not null on a new response.
            Location = new LocationInformation();  
        }

        [DataMember(IsRequired = true)]
        public LocationInformation Location { get; set; }
    }

    public class GetLocationRowRequest : BaseRequest
    {
        public GetLocationRowRequest()
        {
            // RowId starts as Guid.Empty and is the only value this request carries.
            RowId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid RowId { get; set; }
    }
}
