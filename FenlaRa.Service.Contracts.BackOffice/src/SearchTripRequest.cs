/*
 * Request contract for a text search over trips, narrowed by date range, yards, drivers, trucks
 * and statuses; it derives from BaseRequest, not from SessionUpdateRequest like the trip list
 * request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchTripRequest : RequestAndResponse.BaseRequest
    {      
        public SearchTripRequest()
        {
            // Search text starts empty, not null.
            this.SearchText = string.Empty;
            // Both dates come from DateHelper.Now, so the default range covers nearly one instant,
            // in UTC on the service side or local time on the client.
            this.StartDate = DateHelper.Now();
            this.EndDate = DateHelper.Now();
            this.YardIds = new List<Guid>();
            this.Drivers = new List<Guid>();
            this.Trucks = new List<Guid>();
            this.Statuses = new List<int>();
        }

        [DataMember( IsRequired = true )]
        public string SearchText { get; set; }

        [DataMember( IsRequired = true )]
        public List<Guid> Drivers { get; set; }

        [DataMember( IsRequired = true )]
        public List<Guid> Trucks { get; set; }

        [DataMember(IsRequired = true)]
        public List<int> Statuses { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }        

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }
}
