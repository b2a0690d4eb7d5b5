using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Container for information about Report Fields.
    /// </summary>
    [DataContract]
    public class ReportFieldsByTemplateInformation
    {
        /// <summary>
        /// Container for information about Report Fields.
        /// </summary>
        public ReportFieldsByTemplateInformation()
        {
            // Text settings start empty and every output flag starts false, so a new template
            // field has no fill, padding or expression style until it is configured.
            Description = string.Empty;
            Id = Guid.Empty;
            ReportTemplateId = Guid.Empty;
            // ReportFieldId is nullable and starts null, so a template entry can exist without a
            // link to a report field, while ReportTemplateId is a plain Guid and starts empty.
            ReportFieldId = default(Guid?);
            StaticName = string.Empty;
            Header = string.Empty;
            FieldExpression = string.Empty;
            IsFieldExpression = false;
            IsFunctionCall = false;
            IsLiteral = false;
            // The fill flags and fill character flags are all separate booleans, so nothing in
            // this class keeps them from being set together; whatever builds the output decides
            // how to read them.
            IsLeftFill = false;
            IsRightFill = false;
            IsSpace = false;
            IsZero = false;
            IsOther = false;
            // OtherCharacter is only described as used when IsOther is set, and it starts empty.
            OtherCharacter = string.Empty;
            // Length and FieldOrder both start at zero, so fields never configured share order
            // zero and give no output length.
            Length = 0;
            // FieldOrder sets the output position, which can differ from where the field sits in
            // its collection, so sort on it rather than on collection order.
            FieldOrder = 0;
            // FieldXPath and IsAttribute place the value in XML output, as an element or as an
            // attribute of the tag the path names.
            FieldXPath = string.Empty;
            IsAttribute = false;
            HaveRequiredFieldsBeenEdited = false;
            FieldFormat = string.Empty;
            FieldType = 0;
            // The required field collection starts as an empty list so items can be added at once;
            // IsAutoRun and IsUsedForValidation are not set here and start false.
            GovernmentReportTemplateFieldItemRequiredFieldCollection = new List<GovernmentReportTemplateFieldItemRequiredFieldInformation>();
        }
        /// <summary>
        /// Description
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        /// <summary>
        /// ReportField Unique  indentifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ReportFieldId { get; set; }
        /// <summary>
        /// Report unique identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ReportTemplateId { get; set; }
        /// <summary>
        /// ReportFieldsByTemplate Unique identifier.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Name that will be output on a file
        /// </summary>
        [DataMember(IsRequired = true)]
        public string StaticName { get; set; }
        /// <summary>
        /// Length of output
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Length { get; set; }
        /// <summary>
        /// True if a field expression
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsFieldExpression { get; set; }
        /// <summary>
        /// True if function call
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsFunctionCall { get; set; }
        /// <summary>
        /// True if literal
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsLiteral { get; set; }
        /// <summary>
        /// True if left fill
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsLeftFill { get; set; }
        /// <summary>
        /// True if right fill
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsRightFill { get; set; }
        /// <summary>
        /// True if a space on output
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsSpace { get; set; }
        /// <summary>
        /// True if a is a zero and no data should be output
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsZero { get; set; }
        /// <summary>
        /// True if a has a custom output character
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsOther { get; set; }
        /// <summary>
        /// Header of the field
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Header { get; set; }
        /// <summary>
        /// Expression of the field
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FieldExpression { get; set; }
        /// <summary>
        /// Custom output character if the IsOtther flag is set
        /// </summary>
        [DataMember(IsRequired = true)]
        public string OtherCharacter { get; set; }
        /// <summary>
        /// The order the the field will output in. Not nessicarily the same order in the Fields collection
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FieldOrder { get; set; }
        /// <summary>
        /// XPath of No-Stat file
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FieldXPath { get; set; }
        /// <summary>
        /// Is the valurer an attribute in the XML tag.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsAttribute { get; set; }
        /// <summary>
        /// Have the required field items in the collection been overridden and edited to accomidate specific requirements.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HaveRequiredFieldsBeenEdited { get; set; }
        /// <summary>
        /// Format of the output filed
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FieldFormat { get; set; }
        /// <summary>
        /// FieldType starts at zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FieldType { get; set; }
        /// <summary>
        /// Collection governing a required field
        /// </summary>
        [DataMember(IsRequired = true)]
        public ICollection<GovernmentReportTemplateFieldItemRequiredFieldInformation> GovernmentReportTemplateFieldItemRequiredFieldCollection { get; set; }
        /// <summary>
        /// True if the field is a result of a Auto Run query
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsAutoRun { get; set; }
        /// <summary>
        /// True if Field is used for Governmental Reporting
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsUsedForValidation { get; set; }
    }
}
