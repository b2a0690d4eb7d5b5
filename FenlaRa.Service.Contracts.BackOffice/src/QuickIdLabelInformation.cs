/*
 * Pair of a Guid Id and a Description string, used by DispatchTripListInformation for its related
 * work orders.
 */
using System;
using System.Runtime.Serialization;
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class QuickIdLabelInformation
    {
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }
    }
}
