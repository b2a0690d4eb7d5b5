/*
 * Presents a ticket head as a shipment tile whose Text1 is its ticket number in invariant culture.
 * Its Remove and Add commands raise alerts of the matching type carrying the tile's Id, and a
 * listening view model acts on them.
 */
using System.Collections.Generic;
using System.Globalization;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  /// <summary>
  /// A TicketHead tiled for displaying within a view for shipment
  /// </summary>
  public class ShipmentTicketHeadTicketTile : BasicTicketHeadModel
  {

    /// <summary>
    /// Each command ignores its parameter and shows localized Remove or Add text; the null argument
    /// is left as given.
    /// </summary>
    public ShipmentTicketHeadTicketTile()
    {
      RemoveCommand = new ViewActionLite(o => Remove(), null, Helper.GetTextOptionsText(TextBindingName.Remove));
      AddCommand = new ViewActionLite(o => Add(), null, Helper.GetTextOptionsText(TextBindingName.Add));
    }

    public string Text1
    {
      get
      {
        return TicketNumber.ToString(CultureInfo.InvariantCulture);
      }
    }

    public ViewActionLite RemoveCommand { get; set; }

    public ViewActionLite AddCommand { get; set; }

    public void Remove()
    {
      SendAlert(AlertType.RemoveItem, Id);
    }

    public void Add()
    {
      SendAlert(AlertType.AddItem, Id);
    }
  }
}
