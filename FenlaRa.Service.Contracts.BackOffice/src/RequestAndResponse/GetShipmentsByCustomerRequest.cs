/*
 * Requests shipments for a set of customers within a date range, with the start and end dates sent
 * as strings rather than DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains request information for getting shipments by customer.
    /// </summary>
    public class GetShipmentsByCustomerRequest : BaseRequest
    {
        public GetShipmentsByCustomerRequest()
        {
            // Both dates default to empty strings; this class does not check or parse their
            // format.
            StartDate = string.Empty;
            EndDate = string.Empty;
            // The customer list starts empty, so ids must be added before the request selects any
            // customer.
            CustomerIds = new List<Guid>();
        }

        /// <summary>
        /// CustomerIds
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }

        /// <summary>
        /// StartDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public string StartDate { get; set; }

        /// <summary>
        /// EndDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public string EndDate { get; set; }
    }
}
