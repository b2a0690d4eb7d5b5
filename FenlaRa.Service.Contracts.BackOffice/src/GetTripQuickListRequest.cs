/*
 * Request contract naming one item by Id, with a flag for including tasks.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripQuickListRequest : RequestAndResponse.BaseRequest
    {
        public GetTripQuickListRequest()
            : base()
        {
            // Id starts as Guid.Empty and IncludeTasks as false.
            this.Id = Guid.Empty;
            this.IncludeTasks = false;
        }

        [DataMember( IsRequired = true )]
        public Guid Id { get; set; }
        [DataMember( IsRequired = true )]
        public bool IncludeTasks { get; set; }
    }
}
