/*
 * Exposes the captions for the shipment-to-ticket association view. Each property reads its text
 * from the text options through Helper on every access, so a caption reflects the options current
 * when it is read.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentToTicketAssociationLabels
  {
    public string ViewTitle => Helper.GetTextOptionsText(TextBindingName.ShipmentToTicketAssociationTitle);
    public string ShipmentItemsLabel => Helper.GetTextOptionsText(TextBindingName.ShipmentItemsLabel);        
    public string AssociatedTicketsLabel => Helper.GetTextOptionsText(TextBindingName.AssociatedTicketsLabel);  
    public string AssignableTicketsLabel => Helper.GetTextOptionsText(TextBindingName.AssignableTicketsLabel);
    public string NetWeightLabel => Helper.GetTextOptionsText(TextBindingName.NetWeight);
    public string ShipmentNumberLabel => Helper.GetTextOptionsText(TextBindingName.ShipmentNumber);
  }
}
