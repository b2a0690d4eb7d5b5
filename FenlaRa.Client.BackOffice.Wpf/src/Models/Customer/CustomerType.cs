using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// This object represents the customer CustomerType
    /// </summary>
    public class CustomerType
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public CustomerTypeEnum Type { get; set; }

        /// <summary>Gets or sets the text1.
        /// </summary>
        /// <value>The text1.</value>
        public string Text1 { get; set; }

        /// <summary>Gets or sets the tool tip text.
        /// </summary>
        /// <value>The tool tip text.</value>
        public string ToolTipText { get; set; }
    }
}
