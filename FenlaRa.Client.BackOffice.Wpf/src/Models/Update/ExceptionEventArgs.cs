using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Update
{
    /// <summary>
    /// Exception message
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// The exception
        /// </summary>
        public Exception Exception { get; set; }

    }
}
