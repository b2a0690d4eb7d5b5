using System;
using CODE.Framework.Wpf.Mvvm;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    /// <summary>Arguments for when an error occures in a session.</summary>
    public class SessionErrorArgs : EventArgs
    {
        /// <summary>Gets or sets the view actions.</summary>
        /// <value>The view actions.</value>
        public List<IViewAction> ViewActions { get; set; }
    }
}
