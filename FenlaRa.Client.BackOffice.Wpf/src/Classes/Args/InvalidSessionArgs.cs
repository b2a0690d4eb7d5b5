using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice.Information;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    /// <summary>Arguments for when an invalid session occurs.</summary>
    public class InvalidSessionArgs : EventArgs
    {
        /// <summary>Gets or sets a value indicating whether this instance is session valid.</summary>
        /// <value><c>true</c> if this instance is session valid; otherwise, <c>false</c>.</value>
        public bool IsSessionValid { get; set; }

        /// <summary>Gets or sets the created by user.</summary>
        /// <value>The created by user.</value>
        public BasicUserInformation CreatedByUser { get; set; }

        /// <summary>Gets or sets the created by workstation.</summary>
        /// <value>The created by workstation.</value>
        public string CreatedByWorkstation { get; set; }

        /// <summary>Gets or sets the date last active.</summary>
        /// <value>The date last active.</value>
        public DateTime DateLastActive { get; set; }

        /// <summary>Gets or sets the expiration date.</summary>
        /// <value>The expiration date.</value>
        public DateTime ExpirationDate { get; set; }

        /// <summary>Gets or sets the view actions.</summary>
        /// <value>The view actions.</value>
        public List<IViewAction> ViewActions { get; set; }
    }
}
