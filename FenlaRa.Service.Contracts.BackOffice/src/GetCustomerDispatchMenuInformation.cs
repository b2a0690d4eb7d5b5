using System;
using System.Runtime.Serialization; 

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Get Customer Dispatch Menu Information
    /// </summary>
    [DataContract]
    public class GetCustomerDispatchMenuInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public GetCustomerDispatchMenuInformation()
        {
            // Null service dates mean the customer has not been serviced yet or has nothing
            // scheduled. Both counts start at zero.
            CustomerId = Guid.Empty;
            LastServiceDate = null;

            LastLocationServiced = string.Empty;
            NextServiceScheduled = null;
            ContainersOnSiteCount = 0;
            LocationsCount = 0;
        }

        /// <summary>
        /// Customer Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Location last serviced
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LastLocationServiced { get; set;}

        /// <summary>
        /// Containers On Site Count
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ContainersOnSiteCount { get; set; }

        /// <summary>
        /// Total Locations
        /// </summary>
        [DataMember(IsRequired = true)]
        public int LocationsCount { get; set; }

        /// <summary>
        /// Last service date
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? LastServiceDate { get; set; }

        /// <summary>
        /// Next service scheduled
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? NextServiceScheduled { get; set; }
    }
}
