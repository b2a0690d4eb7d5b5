namespace FenlaRa.Service.Contracts.BackOffice.Information.Shared
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Quick date settings information.
    /// </summary>
    [DataContract]
    public class QuickDateInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickDateInformation"/> class.
        /// </summary>
        public QuickDateInformation()
        {
            // Every member is marked IsRequired, so each must hold a value before serialization.
            // Label starts as an empty string rather than null for that reason.
            this.Label = string.Empty;
            this.QdType = QuickDateType.AllDates;
            // StartDate and EndDate come from two separate DateHelper.Now() calls, so the two
            // values can differ slightly, and EndDate may be a few ticks later than StartDate.
            this.StartDate = DateHelper.Now();
            this.EndDate = DateHelper.Now();
            // Parent is typed as object and is required. Whatever is assigned here must be a type
            // the serializer knows, or serialization fails. Null is written as an explicit nil
            // element.
            this.Parent = null;
            this.IsSelected = false;
            this.IsCompare = false;
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the qd type.
        /// </summary>
        /// <value>
        /// The qd type.
        /// </value>
        [DataMember(IsRequired = true)]
        public QuickDateType QdType { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        [DataMember(IsRequired = true)]
        public object Parent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is compare.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsCompare { get; set; }
    }
}
