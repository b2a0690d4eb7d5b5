/*
 * Holds the shipment Id, shipment number and yard Id that together identify one shipment.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentIdentification
  {
    public Guid Id { get; set; }
    public long ShipmentNumber { get; set; }
    public Guid YardId { get; set; }
  }
}
