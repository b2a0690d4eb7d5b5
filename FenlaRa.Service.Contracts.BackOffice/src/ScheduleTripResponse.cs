/*
 * Response contract with a print-work-order flag and a list of work order ids, the same shape as
 * SaveTripsResponse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ScheduleTripResponse : RequestAndResponse.BaseResponse
    {
        public ScheduleTripResponse()
        {
            this.PrintWorkOrder = false;
        }

        [DataMember( IsRequired = true )]
        public bool PrintWorkOrder { get; set; }

        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> WorkOrders { get; set; }
    }
}
