namespace FenlaRa.Service.Contracts.BackOffice.Information.Form
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// Category Form Type information.
    /// </summary>
    public class CategoryFormTypeInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets the Form Category Type.
        /// </summary>
        /// <value>FormCategoryType.</value>
        [DataMember]
        public int FormCategoryType { get; set; }

        /// <summary>
        /// Gets or sets the Form Type.
        /// </summary>
        /// <value>FormType.</value>
        [DataMember]
        public int FormType { get; set; }
    }
}
