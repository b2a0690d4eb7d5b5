/*
 * Back-office service operations for dispatch tasks and for the task functions that group task
 * types. A task function is saved together with its list of task types, and that list replaces the
 * set of types stored under the function. Tasks are saved singly, in batches or as part of a trip
 * through DispatchSaveTask. DispatchSaveTask also syncs each task's container links and sends
 * status changes through DispatchTaskStatusChange, which writes a DispatchTaskLog row for each
 * change. Reads fill information objects with Mapper.Map and then set display fields by hand, such
 * as user names, location names and container numbers. Writing operations call SaveChanges once,
 * after their checks, so an early failure return leaves nothing saved by that call.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region DispatchTask (Task on a container - like drop 3 dumpsters on a job site)
        /// <summary>
        /// Upserts a task function and makes its task types match info.TaskTypes. Types under the
        /// function that are missing from the list are deleted, and listed types are added or
        /// updated and attached to the function. Fails with a message when the name is empty or
        /// when a type to delete is still used by a task.
        /// </summary>
        public SaveTaskFunctionResponse SaveTaskFunction(SaveTaskFunctionRequest request)
        {
            return Run(request, context =>
            {
                var info = request.TaskFunction;
                if (string.IsNullOrEmpty(info.Name)) return new SaveTaskFunctionResponse { FailureInformation = "Enter a name for the task function" };
                var function = context.DispatchTaskTypeFunctions.FirstOrDefault(f => f.Id == info.Id);
                if (function == null)
                {
                    // A missing function with an empty Id gets a fresh Guid, written back onto the
                    // request's info object.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    // UserCreated and the creator are set only when the function is created here;
                    // updates leave them as they were.
                    function = new DispatchTaskTypeFunction { Id = info.Id, UserCreated = true, CreatedByUserId = DispatchRequestUser(request) };
                    context.DispatchTaskTypeFunctions.Add(function);
                }
                function.Name = info.Name; function.Description = info.Description; function.IsDisabled = info.IsDisabled;
                function.LastModified = DateTime.Now; function.LastModifiedUserId = DispatchRequestUser(request);
                // A null TaskTypes list counts as empty, which marks every existing type of the
                // function for deletion.
                var types = info.TaskTypes ?? new List<DispatchTaskTypeInformation>();
                var keep = types.Select(t => t.Id).ToList();
                // The ToList snapshots the types to delete before any Remove. Example: existing
                // types A, B and C with a request listing B and D delete A and C, update B and add
                // D.
                foreach (var type in context.DispatchTaskTypes.Where(t => t.DispatchTaskTypeFunctionId == function.Id && !keep.Contains(t.Id)).ToList())
                {
                    // Returning here skips SaveChanges, so a blocked removal means nothing from
                    // this call is saved, including types removed in earlier passes of this loop.
                    if (context.DispatchTasks.Any(t => t.TaskTypeId == type.Id)) return new SaveTaskFunctionResponse { FailureInformation = "A task type that tasks use can't be removed" };
                    context.DispatchTaskTypes.Remove(type);
                }
                foreach (var typeInfo in types)
                {
                    // A listed type is looked up by Id across all functions, so a type that
                    // belongs to another function is moved onto this one by the assignment below.
                    var type = context.DispatchTaskTypes.FirstOrDefault(t => t.Id == typeInfo.Id);
                    if (type == null)
                    {
                        // The Id is set on typeInfo before the map so the mapping can carry it
                        // onto the new row.
                        if (typeInfo.Id == Guid.Empty) typeInfo.Id = Guid.NewGuid();
                        type = new DispatchTaskType();
                        context.DispatchTaskTypes.Add(type);
                    }
                    Mapper.Map(typeInfo, type);
                    // Set after the map so the type ends up under this function whatever the
                    // incoming object holds.
                    type.DispatchTaskTypeFunctionId = function.Id;
                }
                context.SaveChanges();
                return new SaveTaskFunctionResponse { Success = true };
            });
        }

        public GetTaskFunctionResponse GetTaskFunction(GetTaskFunctionRequest request)
        {
            return Run(request, context =>
            {
                // A list is used so the shared projection helper applies; Single then expects
                // exactly one row and throws if two rows share the Id.
                var function = context.DispatchTaskTypeFunctions.Where(f => f.Id == request.TaskFunctionId).ToList();
                if (function.Count == 0) return new GetTaskFunctionResponse { FailureInformation = "Task function not found" };
                return new GetTaskFunctionResponse { TaskFunction = DispatchTaskFunctionsOf(context, function).Single(), Success = true };
            });
        }

        public GetTaskFunctionListResponse GetTaskFunctionList(GetTaskFunctionListRequest request)
        {
            // Hides disabled functions unless IncludeInactive is set, and when TaskTypes is
            // non-empty keeps only functions that have at least one type with one of those
            // internal types.
            return Run(request, context => new GetTaskFunctionListResponse { TaskFunctions = DispatchTaskFunctionsOf(context, DispatchTaskFunctionFilter(context, context.DispatchTaskTypeFunctions, request.TaskTypes, request.IncludeInactive)), Success = true });
        }

        public SearchTaskFunctionResponse SearchTaskFunction(SearchTaskFunctionRequest request)
        {
            return Run(request, context =>
            {
                // Null search text becomes empty, and Contains with empty text matches any
                // non-null value, so an empty search does not narrow the result by text.
                var text = request.SearchText ?? string.Empty;
                var functions = context.DispatchTaskTypeFunctions.Where(f => f.Name.Contains(text) || f.Description.Contains(text));
                return new SearchTaskFunctionResponse { TaskFunctions = DispatchTaskFunctionsOf(context, DispatchTaskFunctionFilter(context, functions, request.TaskTypes, request.IncludeInactive)), Success = true };
            });
        }

        /// <summary>
        /// DispatchSaveTask reports problems as text, and any text stops the call before
        /// SaveChanges.
        /// </summary>
        public SaveTaskResponse SaveTask(SaveTaskRequest request)
        {
            return Run(request, context =>
            {
                var failure = DispatchSaveTask(context, request.Task, request);
                if (failure != null) return new SaveTaskResponse { FailureInformation = failure };
                context.SaveChanges();
                return new SaveTaskResponse { Success = true };
            });
        }

        public SaveTasksResponse SaveTasks(SaveTasksRequest request)
        {
            return Run(request, context =>
            {
                // Tasks are staged in order into one context and saved together at the end; the
                // first failing task returns its message, and nothing from the batch is saved by
                // this call.
                foreach (var task in request.Tasks ?? new List<DispatchTaskInformation>())
                {
                    var failure = DispatchSaveTask(context, task, request);
                    if (failure != null) return new SaveTasksResponse { FailureInformation = failure };
                }
                context.SaveChanges();
                return new SaveTasksResponse { Success = true };
            });
        }

        public GetTaskResponse GetTask(GetTaskRequest request)
        {
            return Run(request, context =>
            {
                var task = context.DispatchTasks.FirstOrDefault(t => t.Id == request.TaskId);
                if (task == null) return new GetTaskResponse { FailureInformation = "Task not found" };
                return new GetTaskResponse { Task = DispatchTaskInfoOf(context, task), Success = true };
            });
        }

        public ApiUpdateDispatchTaskDetailsResponse ApiUpdateDispatchTaskDetails(ApiUpdateDispatchTaskDetailsRequest request)
        {
            // Run is passed null instead of the request here, and the user for the status log is
            // taken directly from request.UserId.
            return Run(null, context =>
            {
                var task = context.DispatchTasks.FirstOrDefault(t => t.Id == request.Id);
                if (task == null) return new ApiUpdateDispatchTaskDetailsResponse { FailureInformation = "Task not found" };
                task.Notes = request.Notes; task.StartingMileage = request.StartingMileage; task.EndingMileage = request.EndingMileage;
                // Called even when TaskStatus equals the current status, so every call adds a log
                // row; the null reason is stored as an empty string.
                DispatchTaskStatusChange(context, task, request.TaskStatus, request.UserId, null);
                context.SaveChanges();
                return new ApiUpdateDispatchTaskDetailsResponse { Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Applies the inactive and task-type filters in the query and returns the functions sorted
        /// by name as a list; a null or empty taskTypes list adds no type filter.
        /// </summary>
        private static List<DispatchTaskTypeFunction> DispatchTaskFunctionFilter(FenlaRaEntities context, IQueryable<DispatchTaskTypeFunction> functions, List<int> taskTypes, bool includeInactive)
        {
            if (!includeInactive) functions = functions.Where(f => !f.IsDisabled);
            if (taskTypes != null && taskTypes.Count > 0) functions = functions.Where(f => f.DispatchTaskTypes.Any(t => taskTypes.Contains(t.InternalTaskType)));
            return functions.OrderBy(f => f.Name).ToList();
        }

        /// <summary>
        /// Maps each function, then sets the user names from User and User1 (empty when that user
        /// row is missing) and the function's task types ordered by Sequence.
        /// </summary>
        private static List<DispatchTaskTypeFunctionInformation> DispatchTaskFunctionsOf(FenlaRaEntities context, List<DispatchTaskTypeFunction> functions)
        {
            return functions.Select(f =>
            {
                var info = new DispatchTaskTypeFunctionInformation();
                Mapper.Map(f, info);
                info.CreatedBy = f.User != null ? f.User.UserName : string.Empty;
                info.LastModifiedBy = f.User1 != null ? f.User1.UserName : string.Empty;
                info.TaskTypes = f.DispatchTaskTypes.OrderBy(t => t.Sequence).Select(t =>
                {
                    var type = new DispatchTaskTypeInformation();
                    Mapper.Map(t, type);
                    return type;
                }).ToList();
                return info;
            }).ToList();
        }

        /// <summary>Adds or updates one task of a trip with its containers; the text of a failure, else null.</summary>
        private static string DispatchSaveTask(FenlaRaEntities context, DispatchTaskInformation info, BaseRequest request)
        {
            // A work order Id is required on every save, for new and existing tasks alike.
            if (info.WorkOrderId == Guid.Empty) return "A task belongs to a work order";
            // Tracked entities in Local are checked first, so a task added earlier in the same
            // unsaved context, as in a SaveTasks batch that lists a task twice, is found instead
            // of being added a second time.
            var task = context.DispatchTasks.Local.FirstOrDefault(t => t.Id == info.Id) ?? context.DispatchTasks.FirstOrDefault(t => t.Id == info.Id);
            // The wanted status is kept aside because the mapping below skips TaskStatus; the
            // entity keeps its old value so the two can be compared.
            var status = info.TaskStatus;
            if (task == null)
            {
                if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                // A new task starts with the wanted status, so the comparison below finds no
                // change and writes no log row for creation.
                task = new DispatchTask { Id = info.Id, TaskStatus = status };
                context.DispatchTasks.Add(task);
            }
            Mapper.Map(info, task, new MappingOptions { ExcludedFields = new List<string> { "TaskStatus" } });
            if (task.TaskStatus != status) DispatchTaskStatusChange(context, task, status, DispatchRequestUser(request), info.Reason);
            // Wanted container Ids, duplicates dropped. Existing links whose container is in this
            // list are kept and struck from it, other links are deleted, and whatever remains gets
            // a new link. Example: links to A and B with a request for B, C and C delete A, keep B
            // and add one link to C.
            var containers = (info.ContainerXLinks ?? new List<DispatchTaskContainerXLinkInformation>()).Select(x => x.ContainerId).Distinct().ToList();
            // This query reads the database rather than Local, so links staged earlier in the same
            // unsaved context are not seen here.
            foreach (var link in context.DispatchTaskContainerXLinks.Where(x => x.DispatchTaskId == task.Id).ToList())
            {
                if (!containers.Remove(link.ContainerId)) context.DispatchTaskContainerXLinks.Remove(link);
            }
            foreach (var containerId in containers)
                context.DispatchTaskContainerXLinks.Add(new DispatchTaskContainerXLink { Id = Guid.NewGuid(), DispatchTaskId = task.Id, ContainerId = containerId });
            return null;
        }

        /// <summary>Sets a task's status and logs the change with its reason.</summary>
        private static void DispatchTaskStatusChange(FenlaRaEntities context, DispatchTask task, int status, Guid userId, string reason)
        {
            task.TaskStatus = status;
            // The log gets its own new Id and the current local time; a null reason is stored as
            // an empty string.
            var log = new DispatchTaskLog { Id = Guid.NewGuid(), TaskId = task.Id, UserId = userId, Reason = reason ?? string.Empty, ActionDateTime = DateTime.Now };
            // Copies the task's like-named fields onto the log; Id is excluded so the task's Id
            // does not overwrite the log's own Id set above.
            Mapper.Map(task, log, new MappingOptions { ExcludedFields = new List<string> { "Id" } });
            context.DispatchTaskLogs.Add(log);
        }

        /// <summary>
        /// Builds the full task view from the mapped fields and display values from the related
        /// type, work order, trip and route, using 0 or empty text when a relation is missing. It
        /// adds both end points by name and the container links.
        /// </summary>
        private static DispatchTaskInformation DispatchTaskInfoOf(FenlaRaEntities context, DispatchTask task)
        {
            var info = new DispatchTaskInformation();
            Mapper.Map(task, info);
            info.TaskType = task.DispatchTaskType != null ? task.DispatchTaskType.InternalTaskType : 0;
            info.DispatchTaskFunctionId = task.DispatchTaskType != null ? task.DispatchTaskType.DispatchTaskTypeFunctionId : Guid.Empty;
            info.WorkOrderNumber = task.DispatchWorkOrder != null ? task.DispatchWorkOrder.WorkOrderNumber : 0;
            info.TripNumber = task.DispatchTrip != null ? task.DispatchTrip.TripNumber : 0;
            info.RouteName = task.Route != null ? task.Route.Name : string.Empty;
            info.EstimatedDurationInMinutes = task.Route != null ? task.Route.EstimatedDurationInMinutes : 0;
            // Each end point costs up to two queries through DispatchLocationName.
            info.FromLocation = DispatchLocationName(context, task.FromLocationId);
            info.ToLocation = DispatchLocationName(context, task.ToLocationId);
            info.ContainerXLinks = task.DispatchTaskContainerXLinks.Select(x => new DispatchTaskContainerXLinkInformation
            {
                Id = x.Id, DispatchTaskId = x.DispatchTaskId, ContainerId = x.ContainerId, Container = x.DispatchContainer != null ? x.DispatchContainer.UserDispatchContainerNumber : string.Empty
            }).ToList();
            // One entry per link in link order, with empty text where the container row is
            // missing. The type and commodity lists below skip such links and drop duplicates.
            info.ContainersDisplay = info.ContainerXLinks.Select(x => x.Container).ToList();
            info.ContainerTypes = task.DispatchTaskContainerXLinks.Where(x => x.DispatchContainer != null && x.DispatchContainer.DispatchContainerType != null).Select(x => x.DispatchContainer.DispatchContainerType.Type).Distinct().ToList();
            info.Commodities = task.DispatchTaskContainerXLinks.Where(x => x.DispatchContainer != null && x.DispatchContainer.Commodity != null).Select(x => x.DispatchContainer.Commodity.PrintDescription).Distinct().ToList();
            return info;
        }

        /// <summary>
        /// Lighter projection for trip lists that reads only navigation properties. TaskDescription
        /// is the InternalTaskType enum name, or the number as text when the value has no name in
        /// the enum.
        /// </summary>
        private static DispatchTaskListInformation DispatchTaskListOf(DispatchTask task)
        {
            // ContainerNumbers skips links without a container row, so it can be shorter than
            // Containers and its positions need not line up with it.
            return new DispatchTaskListInformation
            {
                Id = task.Id, Sequence = task.Sequence, TaskTypeId = task.TaskTypeId, WorkOrderId = task.WorkOrderId, RouteId = task.RouteId, Notes = task.Notes, TaskStatus = task.TaskStatus,
                TaskType = task.DispatchTaskType != null ? task.DispatchTaskType.InternalTaskType : 0,
                TaskDescription = task.DispatchTaskType != null ? ((InternalTaskType)task.DispatchTaskType.InternalTaskType).ToString() : string.Empty,
                WorkOrderNumber = task.DispatchWorkOrder != null ? task.DispatchWorkOrder.WorkOrderNumber : 0, TripNumber = task.DispatchTrip != null ? task.DispatchTrip.TripNumber : 0,
                ExpectedDurationInMinutes = task.Route != null ? task.Route.EstimatedDurationInMinutes : null,
                Containers = task.DispatchTaskContainerXLinks.Select(x => x.ContainerId).ToList(),
                ContainerNumbers = task.DispatchTaskContainerXLinks.Where(x => x.DispatchContainer != null).Select(x => x.DispatchContainer.UserDispatchContainerNumber).ToList()
            };
        }

        /// <summary>A task's end point by name: a yard location, else a customer address.</summary>
        private static string DispatchLocationName(FenlaRaEntities context, Guid locationId)
        {
            // Yard locations are tried first, so an Id found as both a yard and a customer address
            // resolves to the yard description. A yard whose Description is null falls through to
            // the address lookup, and finding neither gives empty text.
            var yardLocation = context.YardLocations.Where(y => y.Id == locationId).Select(y => y.Description).FirstOrDefault();
            if (yardLocation != null) return yardLocation;
            return DispatchAddressLine(context.CustomerAddresses.FirstOrDefault(a => a.Id == locationId));
        }

        /// <summary>A customer address as the dispatch screens show it in one line: street and city.</summary>
        private static string DispatchAddressLine(CustomerAddress address)
        {
            // Concatenation turns null parts into empty text, and the Trim strips leftover
            // separators at the ends. A blank street with city Oak Hill gives Oak Hill, a street
            // with no city gives just the street, and both blank give empty text.
            return address == null ? string.Empty : (address.Address1 + ", " + address.City).Trim(',', ' ');
        }
    }
}
