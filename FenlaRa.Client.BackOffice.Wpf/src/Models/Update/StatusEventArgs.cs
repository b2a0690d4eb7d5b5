using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Update
{
    /// <summary>
    /// Carries a status text for the update run.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// The status of the executing update instructions
        /// </summary>
        public string Status { get; set; }
    }

}
