/*
 * Supplies one shipment's values to a framework list template by overriding its standard slots.
 * Image1, Number1 and Text1 to Text4 read from shipment fields. Image1 shows ShipmentImage scaled
 * to fill, or a resource icon when no image is set. Setting ShipmentImage raises a change notice
 * for Image1 so bound views redraw.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentExtendedListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
  {
    private BitmapImage _shipmentImage;
    /// <summary>
    /// Each new instance starts with fresh random Id and CustomerId values and empty strings, so
    /// the text slots read empty rather than null until data is assigned.
    /// </summary>
    public ShipmentExtendedListDataViewModel()
    {
      Id = Guid.NewGuid();
      CustomerId = Guid.NewGuid();
      CompanyName = string.Empty;
      ShipmentNumber = 0;
      InternalShipmentNumber = string.Empty;
      Description1 = string.Empty;
      Description2 = string.Empty;
      Description3 = string.Empty;
      Description4 = string.Empty;
    }

    public Guid ContractId { get; set; }
    Brush DefaultIcon => GetBrushFromResource("CODE.Framework-Icon-Page2");
    public BitmapImage ShipmentImage
    {
      get { return _shipmentImage; }
      set
      {
        _shipmentImage = value;
        // Image1 is computed from this field, so the notice names Image1, which lets a view bound
        // to it refresh.
        NotifyChanged("Image1");
      }
    }
    public Guid Id { get; set; }
    public ShipmentStatus Status { get; set; }
    public Guid CustomerId { get; set; }
    public DateTime Date { get; set; }
    public long ShipmentNumber { get; set; }
    public string InternalShipmentNumber { get; set; }
    public string ShipmentNumberString => ShipmentNumber.ToString();

    public Guid YardId { get; set; }
    public override Brush Image1
    {
      get
      {
        if (ShipmentImage == null)
          return DefaultIcon;
        // A new brush is built on each read; UniformToFill scales the image to cover the whole
        // tile and crops whatever overflows.
        var brush = new ImageBrush(ShipmentImage) { Stretch = Stretch.UniformToFill };
        return brush;
      }
    }
    /// <summary>
    /// First throws if the text options hold no ShipmentNumber entry. The label and the internal
    /// number are joined by one space, so label L and internal number N give "L N".
    /// </summary>
    public override string Number1 => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentNumber).Text + " " + InternalShipmentNumber;    
    public override string Text1 => Description1;
    public override string Text2 => Description2;
    public override string Text3 => Description3;
    public override string Text4 => Description4;    

    public string Description1{ get; set; }
    public string Description2{ get; set; }
    public string Description3{ get; set; }
    public string Description4{ get; set; }
    public string CompanyName { get; set; }    
  }
}
