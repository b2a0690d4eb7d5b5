/*
 * A bindable row for one contract item on a pack list. Weights, balance and shipped quantity are
 * kept as strings. Pack gross, tare and quantity are decimals, each shown through a two-decimal
 * display string. Several setters raise notifications under the names of the derived display
 * properties, so bound views refresh ComboDisplay and the net figure when an input they depend on
 * changes.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
  public class PackListContractItemInfo : ViewModel {
    private string _balance;
    private string _description;
    private decimal _grossFromPack;
    private string _inventoryCode;
    private string _orderWeight;
    private int _packListUnits;
    private decimal _quantityFromPack;
    private int _sequence;
    private string _shippedQuantity;
    private string _shippedWeight;
    private decimal _tareFromPack;

    /// <summary>
    /// Assigning through the properties runs their notifications. Strings start empty instead of
    /// null, while PackListUnits and QuantityFromPack keep their default zero.
    /// </summary>
    public PackListContractItemInfo() {
      ContractItemId = Guid.Empty;
      UnitOfMeasureId = Guid.Empty;
      UnitOfMeasure = string.Empty;
      OrderWeight = string.Empty;
      ShippedWeight = string.Empty;
      Balance = string.Empty;
      InventoryId = Guid.Empty;
      InventoryCode = string.Empty;
      Description = string.Empty;

      Sequence = 0;
      GrossFromPack = decimal.Zero;
      TareFromPack = decimal.Zero;

      ShippedQuantity = string.Empty;
    }

    public string Balance {
      get { return _balance; }

      set {
        _balance = value;
        NotifyChanged("Balance");
      }
    }

    /// <summary>
    /// Joins code and sequence with three spaces: code "AB12" and Sequence 3 give "AB12   3". It
    /// has no backing field, so the InventoryCode and Sequence setters notify it.
    /// </summary>
    public string ComboDisplay {
      get { return string.Concat(InventoryCode, "   ", Sequence); }
    }

    public Guid ContractItemId { get; set; }

    public string Description {
      get { return _description; }

      set {
        _description = value;
        NotifyChanged("Description");
      }
    }

    public decimal GrossFromPack {
      get { return _grossFromPack; }

      // Notifies only the display names, including the net one, because NetFromPackDisplay is
      // computed from this value and TareFromPack.
      set {
        _grossFromPack = value;
        NotifyChanged("GrossFromPackDisplay");
        NotifyChanged("NetFromPackDisplay");
      }
    }

    public string GrossFromPackDisplay {
      // Rounds to two places with Math.Round's default round-half-to-even rule, then formats with
      // the current culture's decimal separator.
      get { return string.Format("{0:0.00}", Math.Round(GrossFromPack, 2)); }
    }

    public string InventoryCode {
      get { return _inventoryCode; }

      set {
        _inventoryCode = value;
        NotifyChanged("ComboDisplay");
      }
    }

    public Guid InventoryId { get; set; }

    public string NetFromPackDisplay {
      // Net is gross minus tare, then rounded. For example, 12.345 minus 2.1 is 10.245, which
      // rounds to even as 10.24. The setter discards any assigned value.
      get { return string.Format("{0:0.00}", Math.Round(GrossFromPack - TareFromPack, 2)); }

      set {}
    }

    public string OrderWeight {
      get { return _orderWeight; }

      set {
        _orderWeight = value;
        NotifyChanged("OrderWeight");
      }
    }
    
    public int PackListUnits {
      get { return _packListUnits; }

      set {
        _packListUnits = value;
        NotifyChanged("PackListUnits");
      }
    }
    
    public decimal QuantityFromPack {
      get { return _quantityFromPack; }

      set {
        _quantityFromPack = value;
        // Notifies both the raw and the formatted names, so bindings to either one refresh.
        NotifyChanged("QuantityFromPack");
        NotifyChanged("QuantityFromPackDisplay");
      }
    }

    public string QuantityFromPackDisplay {
      get { return string.Format("{0:0.00}", Math.Round(QuantityFromPack, 2)); }
    }

    public int Sequence {
      get { return _sequence; }

      set {
        _sequence = value;
        NotifyChanged("ComboDisplay");
      }
    }

    public string ShippedQuantity {
      get { return _shippedQuantity; }

      set {
        _shippedQuantity = value;
        NotifyChanged("ShippedQuantity");
      }
    }

    public string ShippedWeight {
      get { return _shippedWeight; }

      set {
        _shippedWeight = value;
        NotifyChanged("ShippedWeight");
      }
    }

    public decimal TareFromPack {
      get { return _tareFromPack; }

      set {
        _tareFromPack = value;
        NotifyChanged("TareFromPackDisplay");
        NotifyChanged("NetFromPackDisplay");
      }
    }

    public string TareFromPackDisplay {
      get { return string.Format("{0:0.00}", Math.Round(TareFromPack, 2)); }
    }

    public string UnitOfMeasure { get; set; }

    public Guid UnitOfMeasureId { get; set; }
  }
}
