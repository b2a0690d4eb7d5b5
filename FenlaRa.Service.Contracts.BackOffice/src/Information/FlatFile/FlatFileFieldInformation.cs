namespace FenlaRa.Service.Contracts.BackOffice.Information.FlatFile
{
    using System.Runtime.Serialization;
    using FenlaRa.GeneralLedger.Objects;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Flat file field details.
    /// </summary>
    public class FlatFileFieldInformation : BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatFileFieldInformation"/> class.
        /// </summary>
        public FlatFileFieldInformation()
        {
            // Starts as Unknown so a field not yet tied to a flat file type can be told apart from
            // one that is. PropertyName starts empty rather than null.
            this.FlatFileType = FlatFileType.Unknown;
            this.PropertyName = string.Empty;
            this.IsAmount = false;
            this.IsDoubleEntryAccountPlaceHolder = false;
        }

        /// <summary>
        /// Gets the Flat File Type.
        /// </summary>
        [DataMember]
        public FlatFileType FlatFileType { get; set; }

        /// <summary>
        /// Gets the Property Name.
        /// </summary>
        [DataMember]
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets a value indicating whether amount.
        /// </summary>
        [DataMember]
        public bool IsAmount { get; set; }

        /// <summary>
        /// Gets a value indicating whether double entry account placeholder.
        /// </summary>
        [DataMember]
        public bool IsDoubleEntryAccountPlaceHolder { get; set; }
    }
}
