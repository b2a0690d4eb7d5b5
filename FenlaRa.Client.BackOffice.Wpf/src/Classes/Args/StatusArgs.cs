using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    /// <summary>Arguments for when a change in status occurs.</summary>
    public class StatusArgs : EventArgs
    {
        /// <summary>Gets or sets the status.</summary>
        /// <value>The status.</value>
        public string Status { get; set; }

        /// <summary>Gets or sets the type of the application status.</summary>
        /// <value>The type of the application status.</value>
        public ApplicationStatus ApplicationStatus { get; set; }
    }
}
