namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    /// <summary>
    /// Plain data holder with no validation; Display may be null and Value may hold any int.
    /// </summary>
    public class EnumComboBoxBinding
    {
        /// <summary>
        /// Gets or sets the display.
        /// </summary>
        /// <value>The display.</value>
        public string Display
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public int Value
        {
            // Stores the enumeration member as an int, so callers must cast back to the enum type.
            get; set;
        }

    }
}
