/*
 * Session-update request carrying trip filters for a date range, yards, trucks, drivers and
 * statuses, with switches for tasks, skipping date filters and full work orders.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripListRequest : SessionUpdateRequest
    {
        public GetTripListRequest()
        {
            // Both dates default to DateHelper.Now, which is UTC outside the client process and
            // local time inside it, so a default range spans nearly a single instant.
            this.StartDate = DateHelper.Now();
            this.EndDate = DateHelper.Now();

            // Filter lists start empty rather than null.
            this.YardIds = new List<Guid>();

            this.Trucks = new List<Guid>();

            this.Drivers = new List<Guid>();

            this.Statuses = new List<int>();

            this.IncludeTasks = false;

            this.SkipDateFilters = false;

            this.SessionItemType = 9;

            // GetTripsByIdRequest sets this same flag to true.
            this.IsServiceSideValidator = true;

            this.GetFullWorkOrders = false;
        }

        [DataMember( IsRequired = true )]
        public List<Guid> Trucks { get; set; }

        [DataMember( IsRequired = true )]
        public List<Guid> Drivers { get; set; }

        [DataMember( IsRequired = true )]
        public List<int> Statuses { get; set; }

        [DataMember( IsRequired = true )]
        public DateTime StartDate { get; set; }

        [DataMember( IsRequired = true )]
        public DateTime EndDate { get; set; }

        [DataMember( IsRequired = true )]
        public List<Guid> YardIds { get; set; }

        [DataMember( IsRequired = true )]
        public bool IncludeTasks { get; set; }

        [DataMember( IsRequired = true )]
        public bool SkipDateFilters { get; set; }

        [DataMember( IsRequired = true )]
        public bool GetFullWorkOrders { get; set; }
    }
}
