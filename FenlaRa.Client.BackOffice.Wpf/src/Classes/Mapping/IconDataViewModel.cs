/*
 * Backs an icon color picker for a map marker: a palette of colors, the chosen color as a string,
 * and the recolored DrawingBrush to show. Setting IconColor converts the string to a brush. It
 * then uses the AddressType fixed at construction to load a named brush resource, get its drawings
 * through DispatchHelper, and repaint chosen parts before publishing the brush as Icon. Because
 * the constructor sets black as the starting color, Icon is built once on creation for the five
 * handled types.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using Colors = System.Windows.Media.Colors;
using DrawingBrush = System.Windows.Media.DrawingBrush;
using FontFamily = System.Drawing.FontFamily;
using Point = System.Drawing.Point;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Mapping
{
  using global::FenlaRa.Service.Contracts.BackOffice;

  public class IconDataViewModel : StandardViewModel
  {
    private AddressType _addressType;
    private ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> _colorList;
    private string _iconColor;
    private DrawingBrush _icon;
    public IconDataViewModel(AddressType type)
    {
      // Must be assigned before IconColor below, because the IconColor setter dispatches on it to
      // build the icon.
      _addressType = type;

      this.ColorList = ColorPallet.Standard;
      this.IconColor = "#000000";
    }

    /// <summary>
    /// Gets the localization: Select Color:
    /// </summary>
    public string SelectColorDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.TextCaptionSelectColor); }
    }
    /// <summary>
    /// Gets the localization: Icon:
    /// </summary>
    public string IconDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.TextCaptionIcon); }
    }

    public ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> ColorList
    {
      get
      {
        return _colorList;
      }
      set
      {
        _colorList = value;
        NotifyChanged("ColorList");
      }
    }
    public string IconColor
    {
      get
      {
        return _iconColor;
      }
      set
      {
        // Don't ever bind to an empty color!  It'll fail, often horrifically!
        if (!string.IsNullOrEmpty(value))
        {
          _iconColor = value;
          var converter = new BrushConverter();
          SolidColorBrush brush = converter.ConvertFrom(_iconColor) as SolidColorBrush;
          SetIconColor(brush);
        }

        NotifyChanged("IconColor");
      }
    }

    public DrawingBrush Icon
    {
      get
      {
        return _icon;
      }
      set
      {
        _icon = value;
        NotifyChanged("Icon");
      }
    }

    /// <summary>
    /// Any AddressType other than these five leaves Icon unchanged.
    /// </summary>
    private void SetIconColor(Brush brushColor)
    {
      switch (_addressType)
      {
          case AddressType.Container:
          SetIconContainerColor(brushColor);
          break;
        case AddressType.Truck:
          SetIconTruckColor(brushColor);
          break;
        case AddressType.YardLocation:
          SetIconYardLocationColor(brushColor);
          break;
        case AddressType.Customer:
          SetIconCustomerLocationColor(brushColor);
          break;
        case AddressType.Yard:
          SetIconYardColor(brushColor);
          break;
      }
    }

    private void SetIconContainerColor(Brush brushColor)
    {
      Brush brush = GetBrushFromResource("Map-Container");

      var drawingList = DispatchHelper.GetGeometryFromBrushResource(brush);
      if (drawingList==null || !drawingList.Any()) return;
      // Index 2 is read, so the container brush needs at least three drawings; the guard above
      // only rejects an empty list.
      var drawing = drawingList[2];
      drawing.Brush = brushColor;
      // Outline and fill share the same brush object, so the whole part takes the chosen color.
      drawing.Pen.Brush = drawing.Brush;

      Icon = brush as DrawingBrush;
    }

    private void SetIconTruckColor(Brush brushColor)
    {
      Brush brush = GetBrushFromResource("Map-Truck");

      var drawingList = DispatchHelper.GetGeometryFromBrushResource(brush);
      if (drawingList == null || !drawingList.Any()) return;
      // Only the first drawing's fill changes for a truck.
      var drawing = drawingList.FirstOrDefault();
      if (drawing == null)
        return;
      drawing.Brush = brushColor;

      Icon = brush as DrawingBrush;
    }

    private void SetIconYardLocationColor(Brush brushColor)
    {
      Brush brush = GetBrushFromResource("Map-Location1");

      var drawingList = DispatchHelper.GetGeometryFromBrushResource(brush);
      if (drawingList == null || !drawingList.Any()) return;
      // The first drawing's brush serves as the marker color. It is captured before the loop, so
      // repainting drawing 0 does not change the comparison for the drawings after it.
      var dummyBrush = drawingList[0].Brush;
      // Brushes are compared by their string form rather than by reference. Every drawing printed
      // in the same color as drawing 0 is repainted; for example, if drawings 0 and 3 share a
      // fill, both get brushColor.
      var drawingToChange = drawingList.Where(el => el.Brush.ToString() == dummyBrush.ToString());
      foreach (var element in drawingToChange)
        element.Brush = brushColor;
      
      Icon = brush as DrawingBrush;
    }

    private void SetIconCustomerLocationColor(Brush brushColor)
    {
      Brush brush = GetBrushFromResource("Map-Location2");

      var drawingList = DispatchHelper.GetGeometryFromBrushResource(brush);
      // Only the first drawing's fill is changed; an empty list leaves Icon as it was.
      var drawing = drawingList.FirstOrDefault();
      if (drawing == null)
        return;
      drawing.Brush = brushColor;

      Icon = brush as DrawingBrush;
    }

    private void SetIconYardColor(Brush brushColor)
    {
      Brush brush = GetBrushFromResource("Map-Home");

      var drawingList = DispatchHelper.GetGeometryFromBrushResource(brush);
      // As for customer locations, only the first drawing's fill is recolored.
      var drawing = drawingList.FirstOrDefault();
      if (drawing == null)
        return;
      drawing.Brush = brushColor;

      Icon = brush as DrawingBrush;
    }
  }
}
