/*
 * Defines the session-update requests for saving a dispatch container and for moving a container
 * to another location, each paired with an empty response. Both requests set SessionItemType to
 * 16, the same value as GetDispatchContainerRequest, and both carry an optional TaskId that starts
 * as null.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class SaveDispatchContainerRequest : SessionUpdateRequest
    {
        public SaveDispatchContainerRequest()
            : base()
        {
            this.Container = new DispatchContainerInformation();
            this.SessionItemType = 16;
            // TaskId is nullable and starts as null, so a save made without a task sends a null
            // task id; in the move request below, ContainerId and LocationId instead start as
            // Guid.Empty.
            this.TaskId = null;
        }
        [DataMember(IsRequired = true)]
        public DispatchContainerInformation Container { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? TaskId { get; set; }
    }
    public class SaveDispatchContainerResponse : BaseResponse
    {
        public SaveDispatchContainerResponse()
            : base() { }
    }

    public class UpdateDispatchContainerLocationRequest : SessionUpdateRequest
    {
        public UpdateDispatchContainerLocationRequest()
            : base()
        {
            this.ContainerId = Guid.Empty;
            this.LocationId = Guid.Empty;
            this.TaskId = null;
            this.SessionItemType = 16;
        }
        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? TaskId { get; set; }
    }
    public class UpdateDispatchContainerLocationResponse : BaseResponse
    {
        public UpdateDispatchContainerLocationResponse()
            : base() { }
    }
}
