/*
 * Represents one shipment as a tile in a back-office list, building the tile's text lines from
 * shipment fields and label texts looked up in TextOptions.TextList. Setting Materials raises a
 * change notice for MaterialDisplay, which Text3 shows when there is no pack list number. Setting
 * JpeggerPicturesSent recolours the tile for status 0 or 2 and then raises
 * PicturesReviewedChanged. Setting BookingId switches PixVisibility. ShipmentStatus must be set
 * before JpeggerPicturesSent, because the setter reads it to choose colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentListDataModel : StandardViewModel 
  {
    private Guid? _bookingId;
    private Brush _foregroundBrush;
    private bool _jpeggerPicturesSent;
    private IEnumerable<string> _materials;
    private Visibility _pixVisibility;
    private Brush _tileBackgroundBrush;

    /// <summary>
    /// Here ShipmentStatus is 0 when JpeggerPicturesSent is set to false, so its setter makes the
    /// tile yellow with a black foreground. The next line then puts back the standard foreground,
    /// leaving a yellow tile with standard text. BookingId = null sets PixVisibility to Hidden.
    /// </summary>
    public ShipmentListDataModel()
    {
      Id = Guid.Empty;
      ShipmentNumber = 0;
      DateShipped = null;
      PackListNumber = null;
      ShipmentNetWeight = 0;
      TotalExtendedAmount = 0;
      MillNetWeight = 0;
      Materials = new List<string>();
      InventoryCostSansThisAdjustment = 0;
      InvoiceNumber = null;
      ShipmentStatus = 0;
      ShipTo = string.Empty;
      DateCreated = DateTime.Now;
      ContainerNumber = string.Empty;
      UnitOfMeasure = string.Empty;
      JpeggerPicturesSent = false;
      ForegroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelForegroundBrush");
      SealNumber = string.Empty;
      BookingNumber = string.Empty;
      BookingId = null;
      ContractNumber = 0;
      CustomerName = string.Empty;
      CustomerNumber = string.Empty;
      InternalShipmentNumber = string.Empty;
    }

    public string InternalShipmentNumber { get; set; }
    public DateTime DateCreated { get; set; }
    public string ShipTo { get; set; }
    public Guid Id { get; set; }
    public long ShipmentNumber { get; set; }
    public DateTime? DateShipped { get; set; }
    public long? PackListNumber { get; set; }
    public decimal ShipmentGrossWeight { get; set; }
    public decimal ShipmentTareWeight { get; set; }
    public decimal ShipmentNetWeight { get; set; }
    public decimal TotalExtendedAmount { get; set; }
    public decimal MillNetWeight { get; set; }
    public decimal InventoryCostSansThisAdjustment { get; set; }
    public long? InvoiceNumber { get; set; }
    public int ShipmentStatus { get; set; }

    /// <summary>
    /// Keep this non-null, because MaterialDisplay enumerates it without a null check. The
    /// constructor starts it as an empty list.
    /// </summary>
    public IEnumerable<string> Materials
    {
      get { return _materials; }
      set
      {
        _materials = value;
        NotifyChanged("MaterialDisplay");
      }
    }


    public override string Number1
    {
      get
      {
        return ShipmentNumber.ToString();
      }
    }

    /// <summary>
    /// One item shows that item's text, and three items show "3 Assigned". An empty sequence gives
    /// an empty string. Any, Count and First each enumerate Materials again.
    /// </summary>
    public string MaterialDisplay
    {
      get
      {
        var display = string.Empty;
        if (Materials.Any())
        {
          var count = Materials.Count();
          if (count == 1)
            display = Materials.First();
          else
            display = string.Format("{0} Assigned", count);
        }

        return display;
      }
     
    }
    /// <summary>
    /// With PackListNumber 42 this is the Clip label followed by " 42". Without a pack list number
    /// it falls back to MaterialDisplay. First throws if TextList has no entry for the binding.
    /// </summary>
    public override string Text3
    {
      get
      {
        return PackListNumber.HasValue
          ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Clip).Text + " " + PackListNumber
          : MaterialDisplay;
      }
    }


    public override string Text2
    {
      get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Container).Text + " #: " + ContainerNumber; }
    }

    public override string Text4
    {
      // Math.Round on a decimal rounds half to even, so a gross weight of 12.345 shows as "12.34"
      // and 12.355 shows as "12.36", followed by UnitOfMeasure.
      get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text + ": " + string.Format("{0:0.00}", Math.Round(ShipmentGrossWeight, 2)) + " " + UnitOfMeasure; }
    }
    public override string Text5
    {
      get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text + ": " + string.Format("{0:0.00}", Math.Round(ShipmentTareWeight, 2)) + " " + UnitOfMeasure; }
    }
    public override string Text6
    {
      get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SealNumber).Text + " #: " + SealNumber; }
    }
    public override string Text7
    {
      get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DateCreated).Text + ": " + DateCreated; }
    }
    public override string Text8
    {
      // An unshipped shipment shows "-/-". A shipped one uses DateTime.ToString in the current
      // culture.
      get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DateShipped).Text + ": " + (DateShipped.HasValue ? DateShipped.Value.ToString() : "-/-"); }
    }
    public override string Text9
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Net) + ": " + string.Format("{0:0.00}", Math.Round(ShipmentNetWeight, 2)) + " " + UnitOfMeasure; }
    }
    public override string Text1
    {
      get { return "# " + InternalShipmentNumber; }
    }
    public string ContainerNumber { get; set; }
    public Brush TileBackgroundBrush
    {
      get { return _tileBackgroundBrush; }
      set
      {
        _tileBackgroundBrush = value;
        NotifyChanged("TileBackgroundBrush");
      }
    }
    public Brush ForegroundBrush
    {
      get { return _foregroundBrush; }
      set
      {
        _foregroundBrush = value;
        NotifyChanged("ForegroundBrush");
      }
    }
    public string UnitOfMeasure { get; set; }
    public bool JpeggerFetchSent { get; set; }
    /// <summary>
    /// True gives a green tile with the standard foreground, and false gives a yellow tile with
    /// black text, but only for status 0 or 2. Other statuses keep their brushes. The event is
    /// raised on every set, even when the value does not change.
    /// </summary>
    public bool JpeggerPicturesSent
    {
      get { return _jpeggerPicturesSent; }
      set
      {
        _jpeggerPicturesSent = value;
        if (_jpeggerPicturesSent)
        {
          if ((ShipmentStatus == 0) || (ShipmentStatus == 2))
          {
            TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-Green");
            ForegroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelForegroundBrush");
          }
        }
        else
        {
          if ((ShipmentStatus == 0) || (ShipmentStatus == 2))
          {
            TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-Yellow");
            ForegroundBrush = new SolidColorBrush(Colors.Black);
          }
        }

        OnPicturesReviewedChanged();
      }
    }

    public string SealNumber { get; set; }
    public string BookingNumber { get; set; }
    /// <summary>
    /// Hidden still reserves the element's layout space in WPF, unlike Collapsed.
    /// </summary>
    public Guid? BookingId
    {
      get { return _bookingId; }
      set
      {
        _bookingId = value;
        if (value == null)
          PixVisibility = Visibility.Hidden;
        else
          PixVisibility = Visibility.Visible;
      }
    }
    public Visibility PixVisibility { get; set; }
    public long ContractNumber { get; set; }
    public string CustomerName { get; set; }
    public string CustomerNumber { get; set; }

    public event EventHandler PicturesReviewedChanged;

    /// <summary>
    /// The null check skips raising the event when nothing has subscribed, as during construction.
    /// </summary>
    private void OnPicturesReviewedChanged()
    {
      if (PicturesReviewedChanged != null)
        PicturesReviewedChanged(this, new EventArgs());
    }
  }
}
