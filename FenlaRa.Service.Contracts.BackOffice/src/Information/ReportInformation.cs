/*
 * Describes a stored report: its name and description, a text definition, the data source and
 * member it reads, a form type, a parameters Guid, the last update time and a type name.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportInformation
    {
        public ReportInformation()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
            Definition = String.Empty;
            // UserCreated starts false, so a default report is not marked as made by a user.
            UserCreated = false;
            DataSource = String.Empty;
            DataMember = String.Empty;
            // FormType is a plain int whose default is 0; the class itself gives its values no
            // meaning.
            FormType = 0;
            Parameters = Guid.Empty;
            LastUpdate = DateHelper.Now();
            TypeName = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Definition { get; set; }

        [DataMember(IsRequired = true)]
        public bool UserCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string DataSource { get; set; }

        [DataMember(IsRequired = true)]
        public string DataMember { get; set; }

        [DataMember(IsRequired = true)]
        public int FormType { get; set; }

        /// <summary>
        /// Parameters holds a single Guid, not a collection, and starts as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        [DataMember(IsRequired = true)]
        public string TypeName { get; set; }
    }
}
