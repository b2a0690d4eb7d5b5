/*
 * A ViewAction describing one touch menu button: its caption, colors, font size and grid
 * placement. When executed, it runs a caller-supplied delegate, passing itself. Colors are stored
 * as strings and turned into brushes lazily; setting a color drops the cached brush and raises a
 * change for the brush property, so bindings re-read it. TouchActionPanel multiplies its cell size
 * by Row, Column and the spans to place each button.
 */
using System;
using System.Windows.Media;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;
using Brush = System.Windows.Media.Brush;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
  public class TouchViewAction : ViewAction
  {
    private Action<TouchViewAction> _executionDelegate;
    private Brush _backgroundBrush;
    private Brush _foregroundBrush;
    private int _fontSize = 11;
    /// <summary>
    /// The defaults give black buttons with white text.
    /// </summary>
    private string _backgroundColor = "#000000";
    private string _foregroundColor = "#FFFFFF";
    private int _row = 0;
    private int _column = 0;
    private int _rowSpan = 1;
    private int _columnSpan = 1;
    private bool _overrideYardCaption;

    public TouchViewAction(string caption, Action<TouchViewAction> executionDelegate) : 
      base(caption, false, null, null, string.Empty, string.Empty, string.Empty, 0, false,false, ViewActionSignificance.Normal)
    {
      ControllerName = string.Empty;
      ViewName = string.Empty;
      _executionDelegate = executionDelegate;
      // Registers ExecuteDelegate as the execute handler, so executing the action calls the
      // supplied delegate with this instance. A null delegate makes execution do nothing.
      SetExecutionDelegate(ExecuteDelegate);
      // Each instance gets a fresh Id, and ControllerName and ViewName start empty rather than
      // null.
      Id = Guid.NewGuid();
    }

    protected void ExecuteDelegate(IViewAction action, object source)
    {
      if (_executionDelegate != null)
        _executionDelegate.Invoke(this);
    }

    public Guid Id { get; set; }

    public Guid MenuId { get; set; }

    public Guid? CommodityId { get; set; }

    public Guid? InventoryId { get; set; }

    public Guid? GoToMenuId { get; set; }

    public string ControllerName { get; set; }

    public string ViewName { get; set; }

    public TouchViewActionBehavior BehaviorType { get; set; }

    /// <summary>
    /// Derived from BehaviorType, which is a plain auto-property raising no change notification.
    /// </summary>
    public bool HasSubItems
    {
      get
      {
        return BehaviorType == TouchViewActionBehavior.HasSubItems;
      }
    }
    public int FontSize
    {
      get
      {
        return _fontSize;
      }
      set
      {
        _fontSize = value;
        NotifyChanged("FontSize");
      }
    }

    public string BackgroundColor
    {
      get
      {
        return _backgroundColor;
      }
      set
      {
        // The notification names BackgroundBrush rather than BackgroundColor, since the brush is
        // what buttons bind to.
        _backgroundColor = value;
        _backgroundBrush = null;
        NotifyChanged("BackgroundBrush");
      }
    }

    public Brush BackgroundBrush
    {
      get
      {
        // Converted on the first read after each color change and cached until the next change;
        // strings such as "#FF0000" or "Red" are accepted.
        if (_backgroundBrush == null)
        {
          var converter = new BrushConverter();
          _backgroundBrush = converter.ConvertFrom(BackgroundColor) as SolidColorBrush;
        }
        return _backgroundBrush;
      }
    }

    public string ForegroundColor
    {
      get
      {
        return _foregroundColor;
      }
      set
      {
        _foregroundColor = value;
        _foregroundBrush = null;
        NotifyChanged("ForegroundBrush");
      }
    }

    public Brush ForegroundBrush
    {
      get
      {
        // The same caching rule as BackgroundBrush applies here.
        if (_foregroundBrush == null)
        {
          var converter = new BrushConverter();
          _foregroundBrush = converter.ConvertFrom(ForegroundColor) as SolidColorBrush;
        }
        return _foregroundBrush;
      }
    }

    /// <summary>
    /// Row and Column are zero-based cell indices. In a 300×300 panel with 3×3 cells of 100, Row 1,
    /// Column 2 and spans of 1 give a rectangle at (200,100) sized 100×100.
    /// </summary>
    public int Row
    {
      get { return _row; }
      set { _row = value; NotifyChanged("Row"); }
    }

    public int Column
    {
      get { return _column; }
      set { _column = value; NotifyChanged("Column"); }
    }


    /// <summary>
    /// Spans multiply the cell size, so a ColumnSpan of 2 in that panel makes the button 200 wide.
    /// </summary>
    public int RowSpan
    {
      get { return _rowSpan; }
      set { _rowSpan = value; NotifyChanged("RowSpan"); }
    }

    public int ColumnSpan
    {
      get { return _columnSpan; }
      set { _columnSpan = value; NotifyChanged("ColumnSpan"); }
    }

    /// <summary>
    /// Only stored and announced here; nothing in this class reads it.
    /// </summary>
    public bool OverrideYardCaption
    {
      get { return _overrideYardCaption; }
      set
      {
        _overrideYardCaption = value;
        NotifyChanged("OverrideYardCaption");
      }
    }
  }
}
