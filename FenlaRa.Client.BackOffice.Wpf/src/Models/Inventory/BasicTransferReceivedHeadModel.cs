/*
 * Holds a transfer's identifier, its numeric transfer number and the identifier of its yard.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class BasicTransferReceivedHeadModel
    {
        public Guid Id { get; set; }
        public long TransferNumber { get; set; }
        public Guid YardId { get; set; }
    }
}
