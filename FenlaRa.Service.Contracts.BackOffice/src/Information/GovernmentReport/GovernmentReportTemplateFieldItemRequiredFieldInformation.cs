/*
 * Defines one required-field rule on a government report template field: the table and column it
 * checks, its validation type, and whether a user-defined list is used for validation.
 * GovernmentReportValidationFieldInformation extends it with template and table-link data.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport
{
    [DataContract]
    public class GovernmentReportTemplateFieldItemRequiredFieldInformation
    {
        public GovernmentReportTemplateFieldItemRequiredFieldInformation()
        {
            Id = Guid.Empty;
            GovernmentReportFieldItemReportTemplateXLinkId = Guid.Empty;
            GovernmentReportValidationType = 0;
            Description = string.Empty;
            BaseColumn = string.Empty;
            FieldTable = string.Empty;
            FieldColumn = string.Empty;
            IsRequired = false;
            // Null means no user-defined list is attached; the flag below is stored separately, so
            // code reading one should also check the other.
            UserDefinedListForValidationId = null;
            IsUserDefinedListUsedForValidation = false;
            DateCreated = DateHelper.Now();
            // DateModified starts null, unlike DateCreated, which takes DateHelper.Now().
            DateModified = null;
            FieldType = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GovernmentReportFieldItemReportTemplateXLinkId { get; set; }
        [DataMember(IsRequired = true)]
        public int GovernmentReportValidationType { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public string BaseColumn { get; set; }
        [DataMember(IsRequired = true)]
        public string FieldTable { get; set; }
        [DataMember(IsRequired = true)]
        public string FieldColumn { get; set; }
        /// <summary>
        /// This IsRequired property is the rule's own flag and is unrelated to the IsRequired
        /// setting of the DataMember attribute above it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsRequired { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? UserDefinedListForValidationId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsUserDefinedListUsedForValidation { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }
        /// <summary>
        /// The last three members are optional in the contract; when a message omits them, they
        /// hold 0 or false, because DataContractSerializer skips the constructor on reading.
        /// </summary>
        [DataMember]
        public int FieldType { get; set; }
        [DataMember]
        public bool IsAssociatedWithVehicle { get; set; }
        [DataMember]
        public int ValidationScreenType { get; set; }
    }
}
