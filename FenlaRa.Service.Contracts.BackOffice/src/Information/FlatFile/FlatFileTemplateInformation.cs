namespace FenlaRa.Service.Contracts.BackOffice.Information.FlatFile
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using FenlaRa.GeneralLedger.Objects;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Flat file template information
    /// </summary>
    public class FlatFileTemplateInformation : BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatFileTemplateInformation"/> class.
        /// </summary>
        public FlatFileTemplateInformation()
        {
            this.FlatFileType = FlatFileType.Unknown;
            this.Name = string.Empty;
            this.Description = string.Empty;
            // Creation time is stamped when the object is built. A null DateModified marks a
            // template never modified.
            this.DateCreated = DateHelper.Now();
            this.DateModified = null;
            // The field collection starts empty rather than null, so fields can be added at once.
            // The property is typed as ICollection, so a caller may replace it with any collection
            // type.
            this.FlatFileTemplateFieldCollection = new Collection<FlatFileTemplateFieldInformation>();
        }

        /// <summary>
        /// Gets or sets the Flat File Type.
        /// </summary>
        [DataMember]
        public FlatFileType FlatFileType { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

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

        /// <summary>
        /// Gets or sets the flat file template fields.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.ICollection<FlatFileTemplateFieldInformation> FlatFileTemplateFieldCollection { get; set; }
    }
}
