/*
 * Header of a pack list: its number, creation date, seal, status, unit count, weight totals and
 * item lines. Text1 to Text4 override the base view model's summary strings and build them from
 * the number, the date, the units with a localized label, and at most three item descriptions.
 * Each weight-total setter raises its change notice under the matching Display name, not its own
 * name, so only the formatted strings announce updates. PackDateDisplay and Text2 derive from
 * DateCreated but get no notice of their own when it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PackListHeadDataModel : StandardViewModel
    {
        private string _dateShippedDisplay;
        private long _packListNumber;
        private decimal _totalGross;
        private decimal _totalNet;
        private decimal _totalTare;
        private int _units;
        private DateTime _dateCreated;

        public PackListHeadDataModel()
        {
            Id = Guid.NewGuid();
            ContractHeadId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            PackListNumber = 0;
            DateCreated = DateTime.Now;
            SealNumber = string.Empty;
            Units = 0;
            // A new head starts in the Held status, stored as the enum's int value.
            PackListStatus = (int) FenlaRa.Service.Contracts.BackOffice.PackListStatus.Held;
            Items = new List<PackListItemDataModel>();
        }

        public Guid ContractHeadId { get; set; }
        public Guid CreatedByUserId { get; set; }

        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        public string DateShippedDisplay
        {
            get { return _dateShippedDisplay; }
            set
            {
                _dateShippedDisplay = value;
                NotifyChanged("DateShippedDisplay");
            }
        }

        public Guid Id { get; set; }
        public List<PackListItemDataModel> Items { get; set; }

        public string PackDateDisplay
        {
            // Computed from DateCreated; the DateCreated setter only notifies "DateCreated", so
            // bindings to this property are not told when the date changes.
            get { return DateCreated.ToShortDateString(); }
        }

        public long PackListNumber
        {
            get { return _packListNumber; }
            // Unlike DateCreated and Units, this setter raises no change notice.
            set { _packListNumber = value; }
        }

        public int PackListStatus { get; set; }
        public string SealNumber { get; set; }
        public long? ShipmentNumber { get; set; }

        public override string Text1
        {
            get { return PackListNumber.ToString(); }
        }

        public override string Text2
        {
            get { return DateCreated.ToShortDateString(); }
        }

        public override string Text3
        {
            get
            {
                // Example: Units 12 gives "12 " followed by the localized Units text; First throws
                // if TextOptions has no Units entry.
                return Units + " " +
                       TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text;
            }
        }

        public override string Text4
        {
            get
            {
                var results = string.Empty;
                // The Any guard matters because Aggregate without a seed throws on an empty
                // sequence; with no items the result is an empty string.
                if (Items.Any())
                {
                    var numDescriptions = Items.Count();
                    // Joins at most the first three descriptions with ", "; for example, items A
                    // and B give "A, B", while items A to E give "A, B, C" and the check below
                    // appends "...".
                    results =
                        Items.Take(numDescriptions < 3 ? numDescriptions : 3)
                            .Select(itm => itm.InventoryDescription)
                            .Aggregate((a, z) => a + ", " + z);
                    if (numDescriptions > 3)
                        results += "...";
                }
                return results;
            }
        }

        public decimal TotalGross
        {
            get { return _totalGross; }
            set
            {
                _totalGross = value;
                // The notice names TotalGrossDisplay, the bound string; TotalNet and TotalTare
                // follow the same pattern.
                NotifyChanged("TotalGrossDisplay");
            }
        }

        public string TotalGrossDisplay
        {
            // Rounds to 4 places and then formats with 2 decimals, so 12.3456 shows as "12.35".
            get { return string.Format("{0:0.00}", Math.Round(TotalGross, 4)); }
        }

        public decimal TotalNet
        {
            get { return _totalNet; }
            set
            {
                _totalNet = value;
                NotifyChanged("TotalNetDisplay");
            }
        }

        public string TotalNetDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(TotalNet, 4)); }
        }

        public decimal TotalTare
        {
            get { return _totalTare; }
            set
            {
                _totalTare = value;
                NotifyChanged("TotalTareDisplay");
            }
        }

        public string TotalTareDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(TotalTare, 4)); }
        }

        public int Units
        {
            get { return _units; }
            set
            {
                _units = value;
                NotifyChanged("Units");
            }
        }
    }
}
