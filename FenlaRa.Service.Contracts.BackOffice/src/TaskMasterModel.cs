/*
 * Defines messages for maintaining dispatch task functions and dispatch tasks. Task functions can
 * be saved, fetched by id, listed and searched. Tasks can be saved one at a time, saved in a batch
 * or fetched by id. Requests and responses derive from BaseRequest and BaseResponse and are
 * serialized as data contracts, with constructors filling lists and nested objects so messages
 * built in code carry no nulls. Filtering uses integer task type codes plus an IncludeInactive
 * flag.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveTaskFunctionRequest : BaseRequest
    {
        public SaveTaskFunctionRequest()
        {
            TaskFunction = new DispatchTaskTypeFunctionInformation();
        }

        [DataMember(IsRequired = true)] public DispatchTaskTypeFunctionInformation TaskFunction { get; set; }
    }

    [DataContract]
    public class SaveTaskFunctionResponse : BaseResponse
    {
        public SaveTaskFunctionResponse()
        {
        }
    }

    [DataContract]
    public class GetTaskFunctionRequest : BaseRequest
    {
        public GetTaskFunctionRequest()
        {
            // Guid.Empty is the unset value; the caller replaces it with the id of the function to
            // fetch.
            TaskFunctionId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid TaskFunctionId { get; set; }
    }

    [DataContract]
    public class GetTaskFunctionResponse : BaseResponse
    {
        public GetTaskFunctionResponse()
        {
            TaskFunction = new DispatchTaskTypeFunctionInformation();
        }

        [DataMember(IsRequired = true)] public DispatchTaskTypeFunctionInformation TaskFunction { get; set; }
    }

    [DataContract]
    public class GetTaskFunctionListRequest : BaseRequest
    {
        public GetTaskFunctionListRequest()
        {
            // Task types are sent as plain integers, so the meaning of each code is not part of
            // these contracts; the list starts empty.
            TaskTypes = new System.Collections.Generic.List<int>();
            IncludeInactive = false;
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<int> TaskTypes { get; set; }
        [DataMember(IsRequired = true)] public bool IncludeInactive { get; set; }
    }

    [DataContract]
    public class GetTaskFunctionListResponse : BaseResponse
    {
        public GetTaskFunctionListResponse()
        {
            TaskFunctions = new System.Collections.Generic.List<DispatchTaskTypeFunctionInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<DispatchTaskTypeFunctionInformation> TaskFunctions { get; set; }
    }

    /// <summary>
    /// Adds SearchText to the list request's filters. SearchText starts as an empty string rather
    /// than null, so a default search sends text of length zero.
    /// </summary>
    [DataContract]
    public class SearchTaskFunctionRequest : BaseRequest
    {
        public SearchTaskFunctionRequest()
        {
            SearchText = string.Empty;
            TaskTypes = new System.Collections.Generic.List<int>();
            IncludeInactive = false;
        }

        [DataMember(IsRequired = true)] public string SearchText { get; set; }
        [DataMember(IsRequired = true)] public System.Collections.Generic.List<int> TaskTypes { get; set; }
        [DataMember(IsRequired = true)] public bool IncludeInactive { get; set; }
    }

    [DataContract]
    public class SearchTaskFunctionResponse : BaseResponse
    {
        public SearchTaskFunctionResponse()
        {
            TaskFunctions = new System.Collections.Generic.List<DispatchTaskTypeFunctionInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<DispatchTaskTypeFunctionInformation> TaskFunctions { get; set; }
    }

    [DataContract]
    public class SaveTaskRequest : BaseRequest
    {
        public SaveTaskRequest()
        {
            // The save request starts with a new, unfilled DispatchTaskInformation, so a caller
            // can fill its fields in place.
            Task = new DispatchTaskInformation();
        }

        [DataMember(IsRequired = true)] public DispatchTaskInformation Task { get; set; }
    }

    [DataContract]
    public class SaveTaskResponse : BaseResponse
    {
        public SaveTaskResponse()
        {
        }
    }

    /// <summary>
    /// Batch form of SaveTaskRequest; a default instance sends an empty Tasks list.
    /// </summary>
    [DataContract]
    public class SaveTasksRequest : BaseRequest
    {
        public SaveTasksRequest()
        {
            Tasks = new System.Collections.Generic.List<DispatchTaskInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<DispatchTaskInformation> Tasks { get; set; }
    }

    /// <summary>
    /// Both task save responses add nothing to BaseResponse, so the outcome of a save is reported
    /// only through inherited members.
    /// </summary>
    [DataContract]
    public class SaveTasksResponse : BaseResponse
    {
        public SaveTasksResponse()
        {
        }
    }

    [DataContract]
    public class GetTaskRequest : BaseRequest
    {
        public GetTaskRequest()
        {
            // Guid.Empty again marks the id the caller must set.
            TaskId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid TaskId { get; set; }
    }

    [DataContract]
    public class GetTaskResponse : BaseResponse
    {
        public GetTaskResponse()
        {
            Task = new DispatchTaskInformation();
        }

        [DataMember(IsRequired = true)] public DispatchTaskInformation Task { get; set; }
    }
}
