/*
 * Links a named local computer setting to a workstation, given by name, and records which user
 * made the link and when. Each new instance gets a fresh Guid as Id. The setting and user ids
 * start as Guid.Empty until the caller assigns them.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class LocalComputerSettingAssignmentInformation
    {
        public LocalComputerSettingAssignmentInformation()
        {
            Id = Guid.NewGuid();
            LocalComputerSettingNameId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            WorkstationName = string.Empty;
            CreatedDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)] 
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid LocalComputerSettingNameId { get; set; }
        [DataMember(IsRequired = true)] 
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)] 
        public string WorkstationName { get; set; }
        [DataMember(IsRequired = true)] 
        public DateTime CreatedDate { get; set; }
    }
}
