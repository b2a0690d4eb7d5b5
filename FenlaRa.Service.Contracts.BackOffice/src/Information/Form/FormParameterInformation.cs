namespace FenlaRa.Service.Contracts.BackOffice.Information.Form
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Form parameter information.
    /// </summary>
    public class FormParameterInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets the Category Form Type Id.
        /// </summary>
        /// <value>CategoryFormTypeId.</value>
        [DataMember]
        public Guid CategoryFormTypeId { get; set; }

        /// <summary>
        /// Gets or sets the Form Parameter Type.
        /// </summary>
        /// <value>FormParameterType.</value>
        [DataMember]
        public FormParameterType FormParameterType { get; set; }

        /// <summary>
        /// Gets or sets the Form Setting Id.
        /// </summary>
        /// <value>FormSettingId.</value>
        [DataMember]
        public Guid FormSettingId { get; set; }

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        /// <value>Value.</value>
        [DataMember]
        public bool Value { get; set; }
    }
}
