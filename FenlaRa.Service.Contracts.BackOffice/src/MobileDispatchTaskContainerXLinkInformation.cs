/*
 * Extends the task-container link contract with IsUpdateRequired and MobileUpdateType, left at
 * false and 0. The base constructor still supplies a new Id and Guid.Empty foreign Ids.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class MobileDispatchTaskContainerXLinkInformation : DispatchTaskContainerXLinkInformation
    {
        [DataMember(IsRequired=true)]
        public bool IsUpdateRequired { get; set; }

        [DataMember(IsRequired=true)]
        public int MobileUpdateType { get; set; }
    }
}
