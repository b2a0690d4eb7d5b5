using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    /// <summary>Arguments for when an error occurs.</summary>
    public class ErrorArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ErrorArgs" /> class.</summary>
        public ErrorArgs()
        {
            // Starts empty so handlers can read Message without a null check, unless a caller
            // assigns null.
            Message = string.Empty;
        }

        /// <summary>Gets or sets the message.</summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
