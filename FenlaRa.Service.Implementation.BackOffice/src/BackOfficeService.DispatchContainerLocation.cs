/*
 * Changes a dispatch container's latitude and longitude, and returns containers for a list of ids,
 * each inside Run with the data context it supplies. The update calls SaveChanges only when the
 * request does not set BypassSave. With BypassSave set, the new coordinates stay on the tracked
 * entity and this method does not save them.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region DispatchContainerLocation
        public UpdateContainerLocationResponse UpdateContainerLocation(UpdateContainerLocationRequest request)
        {
            return Run(request, context =>
            {
                var container = context.DispatchContainers.FirstOrDefault(c => c.Id == request.ContainerId);
                // A missing container returns a failure before anything is changed.
                if (container == null) return new UpdateContainerLocationResponse { FailureInformation = "Container not found" };
                container.Latitude = request.Latitude;
                container.Longitude = request.Longitude;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateContainerLocationResponse { Success = true };
            });
        }

        public GetContainerByIdsResponse GetContainerByIds(GetContainerByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A null Ids list becomes empty so Contains always gets a list, and the query then
                // matches no container.
                var ids = request.Ids ?? new List<Guid>();
                return new GetContainerByIdsResponse { Containers = DispatchContainerListOf(context.DispatchContainers.Where(c => ids.Contains(c.Id))), Success = true };
            });
        }
        #endregion
    }
}
