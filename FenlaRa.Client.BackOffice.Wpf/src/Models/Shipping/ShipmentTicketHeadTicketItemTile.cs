/*
 * Presents one ticket item as a tile. Text1 shows its print description, and Text2 shows a
 * localized label and value: net weight when it is nonzero, quantity otherwise.
 */
using System.Windows.Controls;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentTicketHeadTicketItemTile : BasicTicketItemModel
  {
    /// <summary>
    /// Displays the text description for the item
    /// </summary>
    public string Text1
    {
      get
      {
        return PrintDescription;
      }
    }

    /// <summary>
    /// Displays the weight or quantity
    /// </summary>
    public string Text2
    {
      get
      {
        // A zero net weight falls back to quantity. For example, NetWeight 0 and Quantity 3 give
        // the Quantity label and 3.00, while NetWeight 12.5 gives the Net label and 12.50, both in
        // N2 format.
        if (NetWeight == 0)
        {
          return string.Format("{0}: {1}", Helper.GetTextOptionsText(TextBindingName.Quantity), Quantity.ToString("N2"));
        }
        return string.Format("{0}: {1}", Helper.GetTextOptionsText(TextBindingName.Net), NetWeight.ToString("N2"));
      }
    }
  }
}
