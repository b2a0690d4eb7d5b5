/*
 * Defines the messages for reading one dispatch container, listing containers by filters, listing
 * a customer's containers and searching containers by text. The single-item request derives from
 * SessionUpdateRequest and stamps SessionItemType, while the list and search requests derive from
 * BaseRequest. Every response starts with a new result object or an empty list, so a response
 * built through its constructor can be read or enumerated without null checks.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class GetDispatchContainerRequest : SessionUpdateRequest
    {
        public GetDispatchContainerRequest()
            : base()
        {
            this.ContainerId = Guid.Empty;
            // The value 16 is the same one that SaveDispatchContainerRequest and
            // UpdateDispatchContainerLocationRequest set, so these container requests share one
            // session item type; changing it in one place leaves them out of step.
            this.SessionItemType = 16;
        }
        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }
    }
    public class GetDispatchContainerResponse : BaseResponse
    {
        public GetDispatchContainerResponse()
            : base()
        {
            this.Container = new DispatchContainerInformation();
        }
        [DataMember(IsRequired = true)]
        public DispatchContainerInformation Container { get; set; }
    }

    public class GetDispatchContainerListRequest : BaseRequest
    {
        public GetDispatchContainerListRequest()
            : base()
        {
            this.ContainerTypes = new List<Guid>();
            this.ContainerStatuses = new List<int>();
            this.IncludeInactive = false;
            // LocationIds and YardIds start as null, unlike ContainerTypes and ContainerStatuses,
            // which start empty, so code that reads a default request must treat a null list in
            // these two as a separate case from an empty one.
            this.LocationIds = null;
            this.YardIds = null;
        }
        [DataMember(IsRequired = true)]
        public List<Guid> ContainerTypes { get; set; }
        [DataMember(IsRequired = true)]
        public List<int> ContainerStatuses { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> LocationIds { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
    public class GetDispatchContainerListResponse : BaseResponse
    {
        public GetDispatchContainerListResponse()
            : base()
        {
            this.Containers = new List<DispatchContainerListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<DispatchContainerListInformation> Containers { get; set; }
    }

    public class GetDispatchContainerListForCustomerRequest : BaseRequest
    {
        public GetDispatchContainerListForCustomerRequest()
            : base()
        {
            this.CustomerId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
    public class GetDispatchContainerListForCustomerResponse : BaseResponse
    {
        public GetDispatchContainerListForCustomerResponse()
            : base()
        {
            // The per-customer list uses its own row type,
            // DispatchContainerListForCustomerInformation, while the general list, search and
            // by-id responses use DispatchContainerListInformation.
            this.Containers = new List<DispatchContainerListForCustomerInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<DispatchContainerListForCustomerInformation> Containers { get; set; }
    }

    public class SearchDispatchContainerRequest : BaseRequest
    {
        public SearchDispatchContainerRequest()
            : base()
        {
            this.SearchText = string.Empty;
            this.ContainerTypes = new List<Guid>();
            this.ContainerStatuses = new List<int>();
            this.IncludeInactive = false;
            // The search request has no LocationIds filter, and its YardIds starts as null rather
            // than empty, as in the list request.
            this.YardIds = null;
        }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> ContainerTypes { get; set; }
        [DataMember(IsRequired = true)]
        public List<int> ContainerStatuses { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
    public class SearchDispatchContainerResponse : BaseResponse
    {
        public SearchDispatchContainerResponse()
            : base()
        {
            this.Containers = new List<DispatchContainerListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<DispatchContainerListInformation> Containers { get; set; }
    }
}
