namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    using System.Collections.Generic;
    using System.Linq;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using Service.Contracts.BackOffice;

    /// <summary>
    /// Customer Vehicle List view model
    /// </summary>
    public class CustomerVehicleListViewModel : ViewModel
    {
        private QuickCustomerVehicleDataViewModel _selectedVehicle;
        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        public CustomerVehicleListViewModel(List<QuickCustomerVehicleDataViewModel> vehicleList)
        {
            // The list is held by reference, not copied, so changes the caller makes to it later
            // show here too.
            VehicleList = vehicleList;

            // First throws if no text entry has the Ok binding code, so the text list must be
            // loaded before this view model is built.
            var okText = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ok).Text;
            // Choosing a vehicle only closes the view; the caller reads SelectedVehicle afterwards
            // to learn which vehicle was picked.
            SelectVehicleCmd = new ViewAction(okText, false, (theAction, item) => Controller.CloseViewForModel(this));
            Actions.Add(new CloseCurrentViewAction(this));
        }
        /// <summary>
        /// Select the current vehicle in the selection list.
        /// </summary>
        public ViewAction SelectVehicleCmd { get; set; }
        /// <summary>
        /// Customer has existing vehicles in the quick schedulers list
        /// </summary>
        public List<QuickCustomerVehicleDataViewModel> VehicleList { get; set; }
        /// <summary>
        /// Vehicle that this user has selected
        /// </summary>
        public QuickCustomerVehicleDataViewModel SelectedVehicle
        {
            get { return _selectedVehicle; }
            set
            {
                // No change notification is raised, so the view can set this but will not see
                // changes made from code.
                _selectedVehicle = value;
            }
        }

    }
}
