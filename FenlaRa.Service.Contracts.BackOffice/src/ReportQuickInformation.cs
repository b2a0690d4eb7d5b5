/*
 * Carries a short summary of a report as a WCF data contract: its id, name, description,
 * definition, data member and source, type name, parameters id, form type and last update time.
 * The lists of related tag and role Guids travel with it, and every member is IsRequired.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ReportQuickInformation
    {
        /// <summary>
        /// DataContractSerializer skips this constructor, so these defaults, including the empty
        /// TagIds and RoleIds lists, exist only on instances built in code.
        /// </summary>
        public ReportQuickInformation()
        {
            ReportId = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Definition = string.Empty;
            UserCreated = false;
            DataSource = string.Empty;
            DataMember = string.Empty;
            TypeName = string.Empty;
            // Parameters is a nullable Guid but starts as Guid.Empty, so HasValue is true on a
            // fresh instance.
            Parameters = Guid.Empty;
            // LastUpdate takes the value DateHelper.Now() returns when the instance is created.
            LastUpdate = DateHelper.Now();
            FormType = 0;

            // The lists start empty, not null, so code that builds an instance can add ids
            // straight away.
            TagIds = new List<Guid>();
            RoleIds = new List<Guid>();

        }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public string Definition { get; set; }
        [DataMember(IsRequired = true)]
        public bool UserCreated { get; set; }
        [DataMember(IsRequired = true)]
        public string DataMember { get; set; }
        [DataMember(IsRequired = true)]
        public string DataSource { get; set; }
        [DataMember(IsRequired = true)]
        public string TypeName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? Parameters { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }
        [DataMember(IsRequired = true)]
        public int? FormType { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> TagIds { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> RoleIds { get; set; }
    }
}
