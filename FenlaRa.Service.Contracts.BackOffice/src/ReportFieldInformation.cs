using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Container for information about OUtput of data for Reports.
    /// </summary>
    [DataContract]
    public class ReportFieldInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportFieldInformation()
        {
            // Every table and field name starts as an empty string, not null, so code that builds
            // a query or join from these names gets empty text instead of a null reference.
            Id = Guid.Empty;
            FieldTable = string.Empty;
            FieldName = string.Empty;
            FKTableName = string.Empty;
            FKFieldName = string.Empty;
            // FKTableName, FKFieldName and FKLinkFieldName together describe a join from
            // FieldTable to a foreign table; an empty FKTableName leaves that join undescribed.
            FKLinkFieldName = string.Empty;
            Description = string.Empty;
            // The per-template detail is created here, so a new field always carries a detail
            // object even before a template is chosen.
            ReportFieldDetail = new ReportFieldsByTemplateInformation();
            // A new field is output as text unless IsImage is set to true.
            IsImage = false;
        }

        /// <summary>
        /// Unique identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Table where output data originates
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FieldTable { get; set; }
        /// <summary>
        /// Field from where to output the data for the Report
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FieldName { get; set; }
        /// <summary>
        /// Description of the Report Field
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        /// <summary>
        /// Report field information for managing actions and output
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportFieldsByTemplateInformation ReportFieldDetail { get; set; }
        /// <summary>
        /// Table where information will originate from on an add through a database view
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FKTableName { get; set; }
        /// <summary>
        /// Field that will contain actual data after the the data on the add through the database view
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FKFieldName { get; set; }
        /// <summary>
        /// Field to link the Table (FieldTable) information to the foriegn table that will be joined
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FKLinkFieldName { get; set; }
        /// <summary>
        /// True if the output needs to be an image
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsImage { get; set; }
    }
}
