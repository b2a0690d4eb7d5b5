using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    /// <summary>Arguments for when a ListItem gets an new index.</summary>
    public class ListItemReIndexArgs : EventArgs
    {
        /// <summary>Gets or sets the old index.</summary>
        /// <value>The old index.</value>
        public int OldIndex { get; set; }

        /// <summary>Gets or sets the new index.</summary>
        /// <value>The new index.</value>
        public int NewIndex { get; set; }
    }
}
