/*
 * Lets the user pick one freight rate or cancel. The constructor maps each FreightRateInformation
 * into a FreightRateDataModel, fills in its commodity description and adds a Cancel action to
 * Actions. It also wires SelectItem to ItemSelected, which closes the view and leaves the pick in
 * SelectedRate.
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
    /// SelectFreightRateViewModel class.
    /// </summary>
    public class SelectFreightRateViewModel : ViewModel, IViewModelExtended
    {
        private ObservableCollection<FreightRateDataModel> _rates = new ObservableCollection<FreightRateDataModel>();

        public SelectFreightRateViewModel(List<FreightRateInformation> rates)
        {
            foreach (var item in rates)
            {
                var data = new FreightRateDataModel();
                Mapper.Map(item, data);
                // Find the commodity description to display
                var commInfo = Helper.GetCommodityInfo(data.CommodityId);
                data.CommodityDescription = commInfo.PrintDescription;
                Rates.Add(data);
            }

            // Cancel is added to the Actions collection with a close-pane icon resource key and is
            // invoked with null. SelectItem is kept as a separate property instead.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(null), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            SelectItem = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ItemSelect).Text, false, (a, o) => ItemSelected());
        }

        public ObservableCollection<FreightRateDataModel> Rates
        {
            get { return _rates; }
            set
            {
                // Replacing the collection notifies bound views. SelectedRate and IsCancel are
                // plain properties that raise no notification.
                _rates = value;
                NotifyChanged("Rates");
            }
        }

        public FreightRateDataModel SelectedRate { get; set; }

        /// <summary>
        /// Gets or sets the SelectItem ViewAction.
        /// </summary>
        /// <value>The SelectItem ViewAction.</value>
        public ViewAction SelectItem { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Rates).Text; }
        }

        public bool IsCancel { get; set; }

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
