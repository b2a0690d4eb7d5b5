/*
 * Wraps one dispatch container for a customer listing, together with its location and optional
 * work order and task function ids.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchContainerListForCustomerInformation
    {
        /// <summary>
        /// Container starts as a new, fully defaulted record, so reading Container.Id gives
        /// Guid.Empty instead of failing on a null.
        /// </summary>
        public DispatchContainerListForCustomerInformation()
        {
            Container = new DispatchContainerInformation();
            LocationId = Guid.Empty;
            Location = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public DispatchContainerInformation Container { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }

        [DataMember(IsRequired = true)]
        public string Location { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? WorkOrderId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TaskTypeFunctionId { get; set; }
    }
}
