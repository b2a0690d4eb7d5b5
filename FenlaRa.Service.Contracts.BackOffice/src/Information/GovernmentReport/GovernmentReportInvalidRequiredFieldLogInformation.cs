using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport
{
    /// <summary>
    /// One logged check of a required field on a transaction. A single validation may leave several
    /// of these records.
    /// </summary>
    [DataContract]
    public class GovernmentReportInvalidRequiredFieldLogInformation
    {
        /// <summary>
        /// The validation type and result are stored as plain ints, with 0 as the default.
        /// DateCreated is taken when the object is built, not when it is saved.
        /// </summary>
        public GovernmentReportInvalidRequiredFieldLogInformation()
        {
            Id = Guid.Empty;
            GovernmentReportTemplateFieldItemRequiredFieldId = Guid.Empty;
            TicketHeadId = Guid.Empty;
            RefId = Guid.Empty;
            GovernmentReportValidationType = 0;
            GovernmentReportValidationResultType = 0;
            Value = string.Empty;
            Description = string.Empty;
            DateCreated = DateHelper.Now();
        }

        /// <summary>
        /// Id of the log record
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// If of the GovernmentReportTemplateFieldItemRequiredField
        /// </summary>
        [DataMember]
        public Guid GovernmentReportTemplateFieldItemRequiredFieldId { get; set; }

        /// <summary>
        /// If of the associated Transaction
        /// </summary>
        [DataMember]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// If of the GovernmentReportValidationType
        /// </summary>
        [DataMember]
        public Guid RefId { get; set; }

        /// <summary>
        /// The Validation Type for the Required Field
        /// </summary>
        [DataMember]
        public int GovernmentReportValidationType { get; set; }

        /// <summary>
        /// The Validation Result
        /// </summary>
        [DataMember]
        public int GovernmentReportValidationResultType { get; set; }

        /// <summary>
        /// The value of the required field.
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// A detailed description of the invalid/valid value.  This will be the validation message if the value is invalid.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The date and time the log record was created.  A single for validation might have multiple records
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }
    }
}
