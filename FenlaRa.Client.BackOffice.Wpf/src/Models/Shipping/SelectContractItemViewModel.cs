/*
 * Shows the contract items for one pack so the user can pick one, with column captions looked up
 * from TextOptions. One constructor fills Items by copying ready PackListContractItemInfo objects;
 * the other maps each ContractItemDataModel into a new one. Both wire SelectItem to ItemSelected,
 * which only closes the view. The chosen row is whatever the binding last put in SelectedItem, and
 * PackId carries the pack identifier alongside it.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Service.Contracts.BackOffice;
    using Classes;

    /// <summary>
    /// SelectContractItemViewModel class.
    /// </summary>
    public class SelectContractItemViewModel : ViewModel
    {
        public Guid PackId;
        private ObservableCollection<PackListContractItemInfo> _items = new ObservableCollection<PackListContractItemInfo>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectContractItemViewModel"/> class.
        /// </summary>
        public SelectContractItemViewModel(List<PackListContractItemInfo> contractItems, Guid packid)
        {
            PackId = packid;
            // The list is copied into a new collection, so later changes to contractItems do not
            // show up in Items.
            Items = new ObservableCollection<PackListContractItemInfo>(contractItems);

            // First throws if TextOptions has no entry for the SelectItem binding code, so
            // construction fails rather than leaving the action without a caption.
            SelectItem = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectItem).Text, false, (a, o) => ItemSelected());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectContractItemViewModel"/> class.
        /// </summary>
        public SelectContractItemViewModel(List<ContractItemDataModel> contractItems, Guid packid)
        {
            PackId = packid;
            Items = new ObservableCollection<PackListContractItemInfo>();
            foreach (var item in contractItems)
            {
                var info = new PackListContractItemInfo();
                // After Mapper.Map fills the matching values, ContractItemId is set from the
                // source Id by hand, so each row keeps the key of the contract item it came from.
                Mapper.Map(item, info);
                info.ContractItemId = item.Id;
                Items.Add(info);
            }
            SelectItem = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectItem).Text, false, (a, o) => ItemSelected());
        }

        /// <summary>
        /// These captions are looked up on every read and, like the constructors, throw if their
        /// binding code has no entry.
        /// </summary>
        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectItem).Text; }
        }

        public string MaterialDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text; }
        }

        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }

        public string LineDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Line).Text; }
        }

        /// <summary>
        /// Gets or sets the SelectItem ViewAction.
        /// </summary>
        /// <value>The SelectItem ViewAction.</value>
        public ViewAction SelectItem { get; set; }

        /// <summary>
        /// The setter raises no change notification, so a view already bound to the old collection
        /// is not told when a new one is swapped in.
        /// </summary>
        public ObservableCollection<PackListContractItemInfo> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public PackListContractItemInfo SelectedItem { get; set; }

        #region Action Methods
        /// <summary>
        /// Items the selected.
        /// </summary>
        private void ItemSelected()
        {
            // Closing leaves SelectedItem untouched, so it still holds the user's pick afterwards.
            Controller.CloseViewForModel(this);
        }
        #endregion Action Methods

    }
}
