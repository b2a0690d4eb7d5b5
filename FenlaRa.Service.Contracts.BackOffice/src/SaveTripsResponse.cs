/*
 * Response contract with a print-work-order flag and a list of work order ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTripsResponse : RequestAndResponse.BaseResponse
    {
        public SaveTripsResponse ()
        {
            this.PrintWorkOrder = false;
        }

        [DataMember(IsRequired = true)]
        public bool PrintWorkOrder { get; set; }

        /// <summary>
        /// The constructor leaves this list null; only PrintWorkOrder gets a default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> WorkOrders { get; set; }
    }
}
