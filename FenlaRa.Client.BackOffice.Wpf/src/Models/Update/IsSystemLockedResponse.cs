namespace FenlaRa.Client.BackOffice.Wpf.Models.Update
{
    /// <summary>
    /// Individual response to a system lock question from a given server
    /// </summary>
    public class IsSystemLockedResponse
    {
        /// <summary>
        /// Constructor instantiating various data items
        /// </summary>
        public IsSystemLockedResponse()
        {
            // Defaults to unlocked with an empty message, so a response that is never filled in
            // reads as not locked.
            IsSystemLocked = false;
            StatusInformation = string.Empty;
        }

        /// <summary>
        /// True if the system is currently locked
        /// </summary>
        public bool IsSystemLocked { get; set; }

        /// <summary>
        /// If the system is locked, this field can provide an optional status message
        /// </summary>
        public string StatusInformation { get; set; }   
    }
}
