/*
 * Contract for a named dispatch task function that groups DispatchTaskTypeInformation entries in
 * TaskTypes. It also has audit fields for who created and last changed it and flags for
 * user-created and disabled. Each child type has its own DispatchTaskTypeFunctionId, which this
 * class does not set.
 */
using CODE.Framework.Core.Utilities;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTaskTypeFunctionInformation
    {
        /// <summary>
        /// Audit Ids and names start null rather than Guid.Empty or empty strings. LastModified is
        /// stamped with DateHelper.Now() here, so it reflects when the object was built, not when
        /// it was saved.
        /// </summary>
        public DispatchTaskTypeFunctionInformation()
        {
            Id = Guid.NewGuid();
            CreatedByUserId = null;
            CreatedBy = null;
            LastModifiedBy = null;
            LastModifiedUserId = null;
            Description = string.Empty;
            Name = string.Empty;
            UserCreated = false;
            LastModified = DateHelper.Now();
            IsDisabled = false;
            TaskTypes = new List<DispatchTaskTypeInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; } 

        [DataMember(IsRequired = true)]
        public  string Description { get; set; } 

        [DataMember(IsRequired = true)]
        public string Name { get; set; } 

        [DataMember(IsRequired = true)]
        public  bool UserCreated { get; set; } 

        [DataMember(IsRequired = true)]
        public  DateTime LastModified { get; set; } 

        [DataMember(IsRequired = true)]
        public  bool IsDisabled { get; set; } 

        /// <summary>
        /// Starts as an empty list; this class does not order the entries, and each carries its own
        /// Sequence.
        /// </summary>
        [DataMember(IsRequired = true)]
        public  List<DispatchTaskTypeInformation> TaskTypes { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid? CreatedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? LastModifiedUserId { get; set; }

        [DataMember(IsRequired = true)]
        public string CreatedBy { get; set; }

        [DataMember(IsRequired = true)]
        public string LastModifiedBy { get; set; }
    }
}
