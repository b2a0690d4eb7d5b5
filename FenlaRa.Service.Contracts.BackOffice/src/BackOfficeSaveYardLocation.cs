/*
 * Defines the messages for yard locations: save one, get one by id, list and search them with yard
 * and zone filters, update one location's coordinates, fetch several by id, and get a yard's
 * default location. Save and get share YardLocationInformation, while the list, search, by-ids and
 * default calls return YardLocationListInformation rows. Filters start as empty lists,
 * IncludeInactive starts as false, and each response starts with an empty list or a new object.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    [DataContract]
    public class SaveYardLocationRequest : BaseRequest
    {
        public SaveYardLocationRequest()
            : base()
        {
            this.Location = new YardLocationInformation();
        }
        [DataMember(IsRequired = true)]
        public YardLocationInformation Location { get; set; }
    }

    [DataContract]
    public class SaveYardLocationResponse : BaseResponse
    {
        public SaveYardLocationResponse()
            : base() { }
    }

    [DataContract]
    public class GetYardLocationRequest : BaseRequest
    {
        public GetYardLocationRequest() : base()
        {
            this.LocationId = Guid.Empty;
            // Both members are value types, so a default request sends Guid.Empty and false rather
            // than leaving them out.
            this.IncludeDefault = false;
        }
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeDefault { get; set; }
    }
    [DataContract]
    public class GetYardLocationResponse : BaseResponse
    {
        public GetYardLocationResponse()
            : base()
        {
            this.Location = new YardLocationInformation();
        }
        [DataMember(IsRequired = true)]
        public YardLocationInformation Location { get; set; }
    }

    [DataContract]
    public class GetYardLocationListRequest : BaseRequest
    {
        public GetYardLocationListRequest()
            : base()
        {
            // YardIds and Zones start as empty lists and IncludeInactive as false, so a default
            // request has both lists present even when nothing filters on them.
            this.YardIds = new List<Guid>();
            this.IncludeInactive = false;
            this.Zones = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> Zones { get; set; }
    }
    [DataContract]
    public class GetYardLocationListResponse : BaseResponse
    {
        public GetYardLocationListResponse()
            : base()
        {
            this.Locations = new List<YardLocationListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<YardLocationListInformation> Locations { get; set; }
    }

    [DataContract]
    public class SearchYardLocationRequest : BaseRequest
    {
        public SearchYardLocationRequest()
            : base()
        {
            this.IncludeInactive = false;
            this.Zones = new List<Guid>();
            this.SearchText = string.Empty;
            // The search request names its yard filter Yards, while GetYardLocationListRequest
            // names it YardIds. Each property name is its serialized member name, so code that
            // maps one request onto the other must copy between the two names.
            this.Yards = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> Zones { get; set; }
    }
    [DataContract]
    public class SearchYardLocationResponse : BaseResponse
    {
        public SearchYardLocationResponse()
            : base()
        {
            this.Locations = new List<YardLocationListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<YardLocationListInformation> Locations { get; set; }
    }
    public class UpdateDispatchLocationRequest : BaseRequest
    {
        public UpdateDispatchLocationRequest()
            : base()
        {
            this.YardLocationId = Guid.Empty;
            // As in UpdateContainerLocationRequest, the coordinates start at decimal zero, so a
            // request that leaves them unset carries the point 0,0 rather than a missing location.
            // Decimal keeps the values exact, with no binary rounding along the way.
            this.Latitude = decimal.Zero;
            this.Longitude = decimal.Zero;
        }
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardLocationId { get; set; }
    }
    public class UpdateDispatchLocationResponse : BaseResponse
    {
        public UpdateDispatchLocationResponse()
            : base() { }
    }
    public class GetYardLocationByIdsRequest : BaseRequest
    {
        public GetYardLocationByIdsRequest()
            : base()
        {
            this.Ids = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public List<Guid> Ids { get; set; }
    }
    public class GetYardLocationByIdsResponse : BaseResponse
    {
        public GetYardLocationByIdsResponse()
            : base()
        {
            this.YardLocations = new List<YardLocationListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<YardLocationListInformation> YardLocations { get; set; }
    }
    public class GetDefaultYardLocationForYardRequest : BaseRequest
    {
        public GetDefaultYardLocationForYardRequest()
            : base()
        {
            // The default-location request names a yard by YardId, not a location. Its response
            // holds one YardLocationListInformation that starts as a new object, so a response
            // built here is non-null even before the service fills it.
            this.YardId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
    public class GetDefaultYardLocationForYardResponse : BaseResponse
    {
        public GetDefaultYardLocationForYardResponse()
            : base()
        {
            this.YardLocation = new YardLocationListInformation();
        }
        [DataMember(IsRequired = true)]
        public YardLocationListInformation YardLocation { get; set; }
    }
}
