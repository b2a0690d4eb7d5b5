using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    /// <summary>Arguments for when a message box is open.</summary>
    public class MessageBoxArgs : EventArgs
    {
        /// <summary>Gets or sets the message.</summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>Gets or sets the caption.</summary>
        /// <value>The caption.</value>
        public string Caption { get; set; }

        /// <summary>Gets or sets the buttons.</summary>
        /// <value>The buttons.</value>
        public MessageBoxButtons Buttons { get; set; }

        /// <summary>Gets or sets the type of the status.</summary>
        /// <value>The type of the status.</value>
        public ApplicationStatus StatusType { get; set; }

        /// <summary>Gets or sets the on complete.</summary>
        /// <value>The on complete.</value>
        public Action<MessageBoxResult> OnComplete { get; set; }
    }
}
