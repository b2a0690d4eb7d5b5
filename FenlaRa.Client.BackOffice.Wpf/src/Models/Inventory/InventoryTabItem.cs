using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
  /// <summary>
  /// List item for an inventory tab.
  /// </summary>
    public class InventoryTabItem:ViewModelLite
    {
      #region InventoryTabType Property
      private InventoryTabType _inventoryTabType;
      /// <summary>
      /// Gets or sets InventoryTabType.
      /// </summary>
      /// <value>The InventoryTabType.</value>
      public InventoryTabType InventoryTabType
      {
        get { return _inventoryTabType; }
        set
        {
          // Raises the change notice on every assignment, even when the value is unchanged, so
          // bound views refresh each time the setter runs.
          _inventoryTabType = value;
          NotifyChanged("InventoryTabType");
        }
      }
      #endregion

      #region Text1 Property
      private string _text1;
      /// <summary>
      /// Gets or sets Text1.
      /// </summary>
      /// <value>The Text1.</value>
      public string Text1
      {
        get { return _text1; }
        set
        {
          _text1 = value;
          // The name passed must match the property name exactly, or bindings to Text1 will not
          // update.
          NotifyChanged("Text1");
        }
      }
      #endregion
    }
}
