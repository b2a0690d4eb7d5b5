/*
 * Response contract returning the trip number, whether to print the work order, and a list of work
 * order ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTripResponse : RequestAndResponse.BaseResponse
    {
        public SaveTripResponse()
        {
            this.TripNumber = 0;
            this.PrintWorkOrder = false;
        }

        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        [DataMember( IsRequired = true )]
        public bool PrintWorkOrder { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null unless filled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> WorkOrders { get; set; }
    }
}
