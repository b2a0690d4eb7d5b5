/*
 * Extends the basic commodity record with the id of the dispatch task it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTaskCommodityInformation : BasicCommodityInformation
    {
        public DispatchTaskCommodityInformation()
        {
            // The base constructor runs first, so inherited members keep their defaults.
            DispatchTaskId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid DispatchTaskId { get; set; }
    }
}
