/*
 * Holds the container messages. They cover listing containers for a set of yards, searching them
 * by text, reading and saving one container, changing a container's status, and fetching the data
 * for a container tag print. The get and save requests derive from SessionUpdateRequest and set
 * the same SessionItemType, while the other requests derive from BaseRequest. List and search both
 * answer with ContainerListInformation entries. Get and save both exchange a ContainerInformation.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
#endregion


    public class GetContainerListRequest : BaseRequest
    {
        /// <summary>
        /// Both inclusion flags start false, so a caller asks for off-site or voided containers
        /// only by setting them. Yards starts as an empty list rather than null.
        /// </summary>
        public GetContainerListRequest() { IncludeOffSite = false; IncludeVoided = false; Yards = new List<Guid>(); }

        [DataMember(IsRequired = true)]
        public bool IncludeOffSite { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeVoided { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }

    public class GetContainerListResponse : BaseResponse
    {
        public GetContainerListResponse() { Containers = new List<ContainerListInformation>(); }

        [DataMember(IsRequired = true)]
        public List<ContainerListInformation> Containers { get; set; }
    }



    public class GetContainerRequest : SessionUpdateRequest
    {
        /// <summary>
        /// Sets the inherited SessionItemType to 11, the same value SaveContainerRequest sets.
        /// Reading and saving a container therefore carry the same item type.
        /// </summary>
        public GetContainerRequest() { Id = Guid.Empty; SessionItemType = 11; }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    public class GetContainerResponse : BaseResponse
    {
        public GetContainerResponse() { Container = new ContainerInformation(); }

        [DataMember(IsRequired = true)]
        public ContainerInformation Container { get; set; }
    }




    public class SaveContainerRequest : SessionUpdateRequest
    {
        public SaveContainerRequest() { Container = new ContainerInformation(); SessionItemType = 11; }

        [DataMember(IsRequired = true)]
        public ContainerInformation Container { get; set; }
    }

    public class SaveContainerResponse : BaseResponse
    {
    }



    
    public class SearchContainerRequest : BaseRequest
    {
        /// <summary>
        /// Adds IncludeFinished to the flags the list request has, and all three start false.
        /// SearchText starts as an empty string, not null.
        /// </summary>
        public SearchContainerRequest() { IncludeFinished = false; IncludeVoided = false; IncludeOffSite = false; SearchText = string.Empty; Yards = new List<Guid>(); }

        [DataMember(IsRequired = true)]
        public bool IncludeFinished { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeOffSite { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeVoided { get; set; }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }

    public class SearchContainerResponse : BaseResponse
    {
        public SearchContainerResponse() { Containers = new List<ContainerListInformation>(); }

        [DataMember(IsRequired = true)]
        public List<ContainerListInformation> Containers { get; set; }
    }



    
    public class UpdateContainerStatusRequest : BaseRequest
    {
        /// <summary>
        /// Defaults the status to ContainerStatus.Held, so a request that never sets
        /// ContainerStatus still sends Held for the given ContainerId.
        /// </summary>
        public UpdateContainerStatusRequest() { ContainerStatus = ContainerStatus.Held; ContainerId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }

        [DataMember(IsRequired = true)]
        public ContainerStatus ContainerStatus { get; set; }
    }

    public class UpdateContainerStatusResponse : BaseResponse
    {
    }




    //---------------------------------
    // GET CONTAINER TAG PRINT REPORT
    //---------------------------------
    public class GetContainerTagPrintRequest : BaseRequest
    {
        /// <summary>
        /// Takes the same Parameters list as the report requests. Its response, however, returns a
        /// single ContainerTagPrintInformation rather than a container of rows.
        /// </summary>
        public GetContainerTagPrintRequest() { Parameters = new List<ReportParameterInformation>(); }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class GetContainerTagPrintResponse : BaseResponse
    {
        public GetContainerTagPrintResponse() { ReportItem = new ContainerTagPrintInformation(); }

        [DataMember(IsRequired = true)]
        public ContainerTagPrintInformation ReportItem { get; set; }
    }
}
