/*
 * Lists sent transfer items so the user can pick one line, by turning each
 * TransferSentItemDataModel into a PackListTransferSentItemInfo row. The view binds SelectedItem
 * and invokes SelectItem. SelectItem only closes the view, so the choice stays in SelectedItem, a
 * plain auto-property that raises no change notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class SelectTransferItemViewModel : ViewModel
    {
        /// <summary>
        /// Public field, stored as passed in and not read anywhere in this class.
        /// </summary>
        public Guid PackId;
        private ObservableCollection<PackListTransferSentItemInfo> _items = new ObservableCollection<PackListTransferSentItemInfo>();

        public SelectTransferItemViewModel(
            List<TransferSentItemDataModel> transferItems, Guid packid)
        {
            PackId = packid;
            // Replaces the collection created by the field initializer. A null transferItems
            // throws at the foreach, and rows keep the input order.
            Items = new ObservableCollection<PackListTransferSentItemInfo>();
            foreach (var item in transferItems)
            {
                var itemInfo = new PackListTransferSentItemInfo();
                // After Mapper.Map fills the row from the data model, TransferSentItemId is set
                // from item.Id.
                Mapper.Map(item, itemInfo);
                itemInfo.TransferSentItemId = item.Id;
                Items.Add(itemInfo);
            }
            SelectItem = new ViewAction
                {
                    DisplayName =
                        TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectPackList).Text,
                    Action = (action, o) => ItemSelected(),
                    EnlargedDisplayName = "",
                    IconName = "",
                    SmallIconName = "",
                    MediumIconName = "",
                    Priority = 10000
                };
        }

        public string AverageCostDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitCost).Text; }
        }

        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public ObservableCollection<PackListTransferSentItemInfo> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public string LineDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Line).Text; }
        }

        public string MaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; }
        }

        public PackListTransferSentItemInfo SelectedItem { get; set; }

        public ViewAction SelectItem { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectLineForTransfer).Text; }
        }

        /// <summary>
        /// Closes without checking SelectedItem, so it can still be null if no row was chosen.
        /// </summary>
        private void ItemSelected()
        {
            Controller.CloseViewForModel(this);
        }
    }
}
