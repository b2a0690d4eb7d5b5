/*
 * Carries a stored report form as a WCF data contract: its id, name, description, definition text,
 * data source and member, a parameters id, form type, category, last update time, parameter types
 * and form settings. Every member is IsRequired, so each must appear in a message that
 * DataContractSerializer reads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ReportFormInformation
    {
        /// <summary>
        /// The defaults apply only to instances built in code, because DataContractSerializer does
        /// not call this constructor.
        /// </summary>
        public ReportFormInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Definition = string.Empty;
            UserCreated = false;
            DataSource = string.Empty;
            DataMember = string.Empty;
            // Parameters is a nullable Guid but starts as Guid.Empty rather than null, so HasValue
            // is true on a fresh instance.
            Parameters = Guid.Empty;
            FormType = 0;
            // LastUpdate takes whatever DateHelper.Now() returns at construction time.
            LastUpdate = DateHelper.Now();
            // Category and FormSetting start null, while FormType starts at 0 rather than null.
            Category = null;
            FormSetting = null;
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
        public Guid? Parameters { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }
        [DataMember(IsRequired = true)]
        public int? FormType { get; set; }
        [DataMember(IsRequired = true)]
        public int? Category { get; set; }
        /// <summary>
        /// ParameterTypes is not assigned by the constructor, so it stays null until a caller or
        /// the serializer sets it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<int> ParameterTypes { get; set; }
        [DataMember(IsRequired = true)]
        public FormSettingsInformation FormSetting { get; set; }
    }
}
