/*
 * Event data holding a line item id, a pack id and a pack number.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    public class BuyScreenPackClosedArgs : EventArgs
    {
        public Guid LineItemId { get; set; }
        public Guid PackId { get; set; }
        public string PackNumber { get; set; }
    }
}
