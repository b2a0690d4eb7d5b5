using FenlaRa.Client.BackOffice.Wpf.Classes;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
  /// <summary>
  /// Represents an item that can be pressed to go to a different view within the contract maintenance module
  /// </summary>
  public class ContractTabItem: ViewModelLite {
    /// <summary>
    /// Holds the brush as a string rather than a brush object, so the screen's binding must turn it
    /// into a brush.
    /// </summary>
    private string _brush;
    /// <summary>
    /// The brush box for the edit contract tabs
    /// </summary>
    public string Brush {
      get {
        return _brush;
      }
      set {
        _brush = value;
        // Raises the change notice even when the same value is set again, so bound tabs repaint
        // every time.
        NotifyChanged( "Brush" );
      }
    }

    /// <summary>
    /// Chooses which section of the edit screen opens when this tab is pressed.
    /// </summary>
    private ContractTabType _contractTabType;

    /// <summary>
    /// Enum property that allow us to select which view to display when the tab item is pressed (On Contract Edit view)
    /// </summary>
    public ContractTabType ContractTabType {
      get {
        return _contractTabType;
      }
      set {
        _contractTabType = value;
        // The screen switches sections only after this notice, so the field must be set first.
        NotifyChanged( "ContractTabType" );
      }
    }

    private string _text1;

    /// <summary>
    /// Displayed text in tab
    /// </summary>
    public string Text1 {
      get {
        return _text1;
      }
      set {
        _text1 = value;
        // The property name passed here must match the property exactly, or the tab caption will
        // not refresh.
        NotifyChanged( "Text1" );
      }
    }


  }
}
