/*
 * Event data for an alert: the id of the item it refers to, the alert's type and an optional
 * attached object.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class AlertEventArgs : EventArgs
    {
        public Guid RefId { get; set; }

        public AlertType AlertType { get; set; }

        public object RefObj { get; set; }
    }
}
