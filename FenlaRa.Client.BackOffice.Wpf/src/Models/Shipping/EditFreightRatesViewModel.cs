using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Screen holding a list of freight rate rows; each FreightRateDataModel row copies the unit,
    /// carrier and commodity choices from here when it is created.
    /// </summary>
    public class EditFreightRatesViewModel : ViewModel
    {
        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList { get; } = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<CustomerListDataViewModel> Carriers { get; } = new ObservableCollection<CustomerListDataViewModel>();
        public ObservableCollection<CommodityListDataViewModel> FreightCommodities { get; } = new ObservableCollection<CommodityListDataViewModel>();
        public ObservableCollection<FreightRateDataModel> FreightRateList { get; } = new ObservableCollection<FreightRateDataModel>();
    }
}
