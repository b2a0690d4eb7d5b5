/*
 * Event data identifying one list item by its Guid.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    public class RemoveListItemArgs : EventArgs
    {
        public Guid Id { get; set; }
    }
}
