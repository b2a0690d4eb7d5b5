/*
 * Defines the messages for container types and for container checks and moves: get one type, list
 * and search types by flag filters, fetch types or containers by id lists, check a set of
 * containers for a trip, and update one container's coordinates. Each request starts with empty
 * ids, empty lists, false flags or zero coordinates. Each response starts with an empty list or a
 * new information object, so a response built through its constructor holds no null collection.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class GetDispatchContainerTypeRequest : BaseRequest
    {
        public GetDispatchContainerTypeRequest()
            : base()
        {
            this.TypeId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid TypeId { get; set; }
    }
    public class GetDispatchContainerTypeResponse : BaseResponse
    {
        public GetDispatchContainerTypeResponse()
            : base()
        {
            this.ContainerType = new ContainerTypeInformation();
            // Besides the one requested type, the response carries a TruckTypeInformation list, so
            // both come back from a single call.
            this.AllTruckTypes = new List<TruckTypeInformation>();
        }
        [DataMember(IsRequired = true)]
        public ContainerTypeInformation ContainerType { get; set; }
        [DataMember(IsRequired = true)]
        public List<TruckTypeInformation> AllTruckTypes { get; set; }
    }

    public class GetDispatchContainerTypeListRequest : BaseRequest
    {
        public GetDispatchContainerTypeListRequest()
            : base()
        {
            // A bool has no unset state, so these flags cannot tell false apart from not given; a
            // default request sends false for both, and how false is applied depends on the
            // service.
            this.IsTagRequired = false;
            this.IsAllowOverride = false;
        }
        [DataMember(IsRequired = true)]
        public bool IsTagRequired { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsAllowOverride { get; set; }
    }
    public class GetDispatchContainerTypeListResponse : BaseResponse
    {
        public GetDispatchContainerTypeListResponse()
            : base()
        {
            this.ContainerTypes = new List<ContainerTypeInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContainerTypeInformation> ContainerTypes { get; set; }
    }

    public class SearchDispatchContainerTypeRequest : BaseRequest
    {
        public SearchDispatchContainerTypeRequest()
            : base()
        {
            this.SearchText = string.Empty;
            this.IsAllowOverride = false;
            this.IsTagRequired = false;
        }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsTagRequired { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsAllowOverride { get; set; }
    }
    public class SearchDispatchContainerTypeResponse : BaseResponse
    {
        public SearchDispatchContainerTypeResponse()
            : base()
        {
            // This search response names its list Types, while the list and by-ids responses name
            // theirs ContainerTypes. With no Name set on DataMember, the property name is the
            // serialized member name, so renaming either property changes the message shape.
            this.Types = new List<ContainerTypeInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContainerTypeInformation> Types { get; set; }
    }
    public class CheckContainersForTripRequest : BaseRequest
    {
        public CheckContainersForTripRequest()
            : base()
        {
            // Request and response both carry a List<ContainerTripInformation>, so the same
            // element type goes out and comes back.
            this.Containers = new List<ContainerTripInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ContainerTripInformation> Containers { get; set; }
    }
    public class CheckContainersForTripResponse : BaseResponse
    {
        public CheckContainersForTripResponse()
            : base()
        {
            this.Containers = new List<ContainerTripInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContainerTripInformation> Containers { get; set; }
    }

    public class UpdateContainerLocationRequest : BaseRequest
    {
        public UpdateContainerLocationRequest()
            : base()
        {
            this.ContainerId = Guid.Empty;
            // Latitude and Longitude start at decimal zero, and 0,0 is a real coordinate, so a
            // request sent without setting them carries that point rather than an absent location.
            this.Latitude = decimal.Zero;
            this.Longitude = decimal.Zero;
        }
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }
    }
    public class UpdateContainerLocationResponse : BaseResponse
    {
        public UpdateContainerLocationResponse()
            : base() { }
    }
    public class GetDispatchContainerTypeByIdsRequest : BaseRequest
    {
        public GetDispatchContainerTypeByIdsRequest()
            : base()
        {
            this.Ids = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public List<Guid> Ids { get; set; }
    }
    public class GetDispatchContainerTypeByIdsResponse : BaseResponse
    {
        public GetDispatchContainerTypeByIdsResponse()
            : base()
        {
            this.ContainerTypes = new List<ContainerTypeInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContainerTypeInformation> ContainerTypes { get; set; }
    }
    public class GetContainerByIdsRequest : BaseRequest
    {
        public GetContainerByIdsRequest()
            : base()
        {
            this.Ids = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> Ids { get; set; }
    }
    public class GetContainerByIdsResponse : BaseResponse
    {
        public GetContainerByIdsResponse()
            : base()
        {
            // Lookup by ids returns the same DispatchContainerListInformation rows as the
            // container list and search responses, not the fuller DispatchContainerInformation
            // that the single-get returns.
            this.Containers = new List<DispatchContainerListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<DispatchContainerListInformation> Containers { get; set; }
    }
}
