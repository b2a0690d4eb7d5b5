/*
 * Holds one vehicle model row for an editable combo list, with its own lists of body and type
 * choices. Each instance gets a random Id, an empty VehicleMakeId and Activated set to true. The
 * IsDisabled setter keeps IsActive as its opposite, and a null stays null.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using System.Collections.ObjectModel;
    using CODE.Framework.Wpf.Mvvm;

    public class VehicleModelComboListViewModel : ViewModel
    {
        public VehicleModelComboListViewModel()
        {
            Id = Guid.NewGuid();
            VehicleMakeId = Guid.Empty;
            Model = string.Empty;
            ModelCode = string.Empty;
            ModelType = string.Empty;
            IsDisabled = false;
            // Activated is separate from IsActive, and the IsDisabled setter does not touch it.
            Activated = true;
        }
        public bool? Activated { get; set; }

        public Guid Id { get; set; }

        public bool? IsActive { get; set; }

        private bool? _isDisabled;
        /// <summary>
        /// The constructor's false makes IsActive true, and setting null makes IsActive null.
        /// Writing IsActive directly leaves this value unchanged.
        /// </summary>
        public bool? IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                IsActive = value == null ? null : !value.Value;
                NotifyChanged("IsActive");
            }
        }
        public bool IsEditable { get; set; }

        public string Model { get; set; }

        public string ModelCode { get; set; }

        public string ModelType { get; set; }

        /// <summary>
        /// Both choice lists start empty rather than null. Replacing a list through its setter
        /// raises a notification, while adding to the existing list relies on the collection's own
        /// change events.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList = new System.Collections.ObjectModel.ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
        {
            get { return _vehicleBodyList; }
            set
            {
                _vehicleBodyList = value;
                NotifyChanged("VehicleBodyList");
            }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _vehicleTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> VehicleTypeList
        {
            get { return _vehicleTypeList; }
            set
            {
                _vehicleTypeList = value;
                NotifyChanged("VehicleTypeList");
            }
        }

        public Guid VehicleMakeId { get; set; }
    }

}
