namespace FenlaRa.Service.Contracts.BackOffice.Information.FlatFile
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Flat file template field information.
    /// </summary>
    public class FlatFileTemplateFieldInformation : BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatFileTemplateFieldInformation"/> class.
        /// </summary>
        public FlatFileTemplateFieldInformation()
        {
            // Guid.Empty means the field is not yet attached to a template. FlatFileFieldId starts
            // null, so a template field can exist without a backing flat file field. PropertyName
            // is not set here and stays null.
            this.FlatFileTemplateId = Guid.Empty;
            this.FlatFileFieldId = null;
            this.Sequence = 0;
            // Header, Format, StaticValue, Expression and DefaultValue all start empty. Turning on
            // an Is...Used flag never meets a null paired text on a fresh instance.
            this.Header = string.Empty;
            this.IsFormatUsed = false;
            this.Format = string.Empty;
            this.IsStaticValueUsed = false;
            this.StaticValue = string.Empty;
            this.IsExpressionUsed = false;
            this.Expression = string.Empty;
            this.DefaultValue = string.Empty;
            // The default value is treated as a string until DefaultValueType is changed.
            this.DefaultValueType = FieldType.String;
            // DateCreated is stamped when the object is built. DateModified stays null until set,
            // so null marks a field never modified.
            this.DateCreated = DateHelper.Now();
            this.DateModified = null;
        }

        /// <summary>
        /// Gets or sets flat file template id.
        /// </summary>
        [DataMember]
        public Guid FlatFileTemplateId { get; set; }

         /// <summary>
        /// Gets or sets flat file field id.
        /// </summary>
        [DataMember]
        public Guid? FlatFileFieldId { get; set; }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>Sequence.</value>
        [DataMember]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the Property Name.
        /// </summary>
        [DataMember]
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the Is FlatFileArgsValue.
        /// </summary>
        [DataMember]
        public bool IsFlatFileArgsValue { get; set; }

        /// <summary>
        /// Gets or sets the Header.
        /// </summary>
        [DataMember]
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is format used.
        /// </summary>
        [DataMember]
        public bool IsFormatUsed { get; set; }

        /// <summary>
        /// Gets or sets format.
        /// </summary>
        [DataMember]
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is is static value used.
        /// </summary>
        [DataMember]
        public bool IsStaticValueUsed { get; set; }

        /// <summary>
        /// Gets or sets the static value.
        /// </summary>
        [DataMember]
        public string StaticValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is expression used.
        /// </summary>
        [DataMember]
        public bool IsExpressionUsed { get; set; }

        /// <summary>
        /// Gets or sets the expression.
        /// </summary>
        [DataMember]
        public string Expression { get; set; }

        /// <summary>
        /// Gets a value indicating whether double entry account placeholder.
        /// </summary>
        [DataMember]
        public bool IsDoubleEntryAccountPlaceHolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is from invoice head.
        /// </summary>
        [DataMember]
        public bool IsFromInvoiceHead { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is amount.
        /// </summary>
        [DataMember]
        public bool IsAmount { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        [DataMember]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the default value type.
        /// </summary>
        [DataMember]
        public FieldType DefaultValueType { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date modified.
        /// </summary>
        [DataMember]
        public DateTime? DateModified { get; set; }
    }
}
