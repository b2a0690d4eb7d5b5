/*
 * Lets the user pick one commodity from a list built from CommodityListInformation records. The
 * constructor maps each record into a CommodityListDataViewModel and wires SelectItem to
 * ItemSelected. ItemSelected closes the view and leaves the pick in SelectedCommodity.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using BelmeVexService;
    using FenlaRa.Service.Contracts.BackOffice;
    using Classes;

    /// <summary>
    /// SelectFreightCommodityViewModel class.
    /// </summary>
    public class SelectFreightCommodityViewModel : ViewModel
    {
        private ObservableCollection<CommodityListDataViewModel> _commodities = new ObservableCollection<CommodityListDataViewModel>();

        public SelectFreightCommodityViewModel(List<CommodityListInformation> rates)
        {
            // The field initializer has already made Commodities an empty collection when this
            // loop runs, so rows are added straight to it. A null rates list throws here.
            foreach (var item in rates)
            {
                var data = new CommodityListDataViewModel();
                Mapper.Map(item, data);
                Commodities.Add(data);
            }

            // The caption lookup throws if no text entry has the ItemSelect binding code.
            SelectItem = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ItemSelect).Text, false, (a, o) => ItemSelected());
        }

        public ObservableCollection<CommodityListDataViewModel> Commodities
        {
            get { return _commodities; }
            set
            {
                // Replacing the collection raises a change notification, so a bound list switches
                // to the new one. SelectedCommodity, by contrast, notifies nothing.
                _commodities = value;
                NotifyChanged("Commodities");
            }
        }

        public CommodityListDataViewModel SelectedCommodity { get; set; }

        /// <summary>
        /// Gets or sets the SelectItem ViewAction.
        /// </summary>
        /// <value>The SelectItem ViewAction.</value>
        public ViewAction SelectItem { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Commodities).Text; }
        }

        #region Action Methods

        /// <summary>
        /// Items the selected.
        /// </summary>
        private void ItemSelected()
        {
            Controller.CloseViewForModel(this);
        }

        #endregion Action Methods
    }
}
