/*
 * Turns a set of packs into one summary row. The quantity and the gross, tare and net weights are
 * summed over Packs on every read, and NumberOfPacks is the count. Inventory code, inventory id,
 * print description and yard id come from the first pack, with an empty string or Guid.Empty when
 * there are none. Only Packs and YardName raise change notices; the computed values do not notify
 * when the collection's contents change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class PacksSummaryDataViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
  
        private ObservableCollection<PackDataViewModel> _packs;
        private string _yardName;

     
        
      /// <summary>
      /// Starting with an empty collection lets every computed property answer before any pack is
      /// added.
      /// </summary>
      public PacksSummaryDataViewModel()
        {

            YardName = string.Empty;
          Packs = new ObservableCollection<PackDataViewModel>();
        }

        public decimal GrossWeight
        {
            // For example, packs with gross weights 100.5 and 200 give 300.5; an empty list gives
            // 0.
            get { return Packs.Sum(x => x.GrossWeight);}
        }

        public string InventoryCode
        {
            get
            {
                // Only the first pack is read; the other packs' values are not compared with it.
                if (Packs.Any())
                    return Packs[0].InventoryCode;
                return string.Empty;
            }
          
        }

        public Guid InventoryId
        {
            get
            {
                if (Packs.Any())
                    return Packs[0].InventoryId;
                return Guid.Empty;
            }
           
        }

        public decimal NetWeight
        {
            get { return Packs.Sum(x => x.NetWeight);}
        }

        public int NumberOfPacks
        { get { return Packs.Count; } }

        public ObservableCollection<PackDataViewModel> Packs
        {
            get { return _packs; }
            // Replacing the collection notifies only Packs, so bindings to the totals update only
            // when they are read again.
            set
            {
                _packs = value;
                NotifyChanged("Packs");
            }
        }

        public string PrintDescription
        {
            get
            {
                if (Packs.Any())
                    return Packs[0].PrintDescription;
                return string.Empty;
            }
        }

        public decimal Quantity
        {
            get { return Packs.Sum(x => x.Quantity); }
        }

        public decimal TareWeight
        {
            get { return Packs.Sum(x => x.TareWeight);}
        }

        public Guid YardId
        {
            get
            {
                if (Packs.Any())
                    return Packs[0].YardId;
                return Guid.Empty;
            }
        }


        public string YardName
        {
            get { return _yardName; }
            set
            {
                _yardName = value;
                NotifyChanged("YardName");
            }
        }

    }
}
