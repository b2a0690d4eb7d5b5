/*
 * Holds the state for editing a customer's vehicles or trailers: the two item collections, the
 * selected vehicle and trailer, and the lookup lists for make, model, body and color.
 * IsVehicleEdit decides whether alert handling and model filtering act on SelectedVehicle or
 * SelectedTrailer. OnAlert is the entry point for changes: a make change rebuilds the filtered
 * model list through SetFilteredModelList, id-change alerts look up display text in the matching
 * lookup list and copy it onto the selected item, and edit or remove alerts are passed on through
 * SendAlert. The lookup lists must be filled before id-change alerts arrive, or the resolved text
 * is empty.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Classes;

    /// <summary>
    /// Edit Vehicle Model
    /// </summary>
    public class EditVehicleModel : ViewModelLite
    {
        /// <summary>
        /// Flag: true = working on vehicle, false = working with trailer
        /// </summary>
        private bool _isVehicleEdit;
        /// <summary>
        /// Flag: true = working on vehicle, false = working with trailer
        /// </summary>
        public bool IsVehicleEdit
        {
            get { return _isVehicleEdit; }
            set
            {
                _isVehicleEdit = value;
                // The string passed is the property's own name, so renaming the property means
                // changing this string too; every setter in this class follows the same pattern.
                NotifyChanged("IsVehicleEdit");
            }
        }
        /// <summary>
        /// Edit Vehicle Model
        /// </summary>
        public EditVehicleModel()
        {
            // Every collection and both selected items start as empty instances, so OnAlert and
            // the filter methods can run before any data is loaded. FilteredVehicleModelList,
            // FilteredTrailerModelList, DefaultCustomer and TransportationInfo are not set here
            // and stay null until assigned.
            VehicleCollection = new ObservableCollection<VehicleModel>();
            SelectedVehicle = new VehicleModel();
            SelectedTrailer = new VehicleModel();
            TrailerCollection = new ObservableCollection<VehicleModel>();
            VehicleColorList = new ObservableCollection<UserDefinedComboListViewModel>();
            VehicleMakeList = new ObservableCollection<VehicleMakeComboListViewModel>();
            VehicleModelList = new ObservableCollection<VehicleModelComboListViewModel>();
            VehicleBodyList = new ObservableCollection<UserDefinedComboListViewModel>();
        }

        /// <summary>
        /// Customer's Id
        /// </summary>
        private Guid _customerId;
        /// <summary>
        /// Customer's Id
        /// </summary>
        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                _customerId = value;
                NotifyChanged("CustomerId");
            }
        }

        /// <summary>
        /// Default customer for main people
        /// </summary>
        private DefaultCustomerDataViewModel _defaultCustomer;
        /// <summary>
        /// Default customer for main people
        /// </summary>
        public DefaultCustomerDataViewModel DefaultCustomer
        {
            get { return _defaultCustomer; }
            set
            {
                _defaultCustomer = value;
                NotifyChanged("DefaultCustomer");
            }
        }

        /// <summary>
        /// Trailer that's currently selected
        /// </summary>
        private VehicleModel _selectedTrailer;
        /// <summary>
        /// Trailer that's currently selected
        /// </summary>
        public VehicleModel SelectedTrailer
        {
            get { return _selectedTrailer; }
            set
            {
                _selectedTrailer = value;
                NotifyChanged("SelectedTrailer");
            }
        }

        /// <summary>
        /// Vehicle that's currently selected
        /// </summary>
        private VehicleModel _selectedVehicle;
        /// <summary>
        /// Vehicle that's currently selected
        /// </summary>
        public VehicleModel SelectedVehicle
        {
            get { return _selectedVehicle; }
            set
            {
                _selectedVehicle = value;
                NotifyChanged("SelectedVehicle");
            }
        }

        /// <summary>
        /// when something needs to be alerted
        /// </summary>
        public void OnAlert(object sender, AlertEventArgs e)
        {
            // Alert types not listed below fall through the switch and are ignored.
            switch (e.AlertType)
            {
                case AlertType.VehicleMakeChanged:
                    // Rebuilds the filtered model list for the current mode from the selected
                    // item's MakeId; RefId is forwarded as the id that SetFilteredModelList
                    // assigns to ModelId when it is not null.
                    SetFilteredModelList(e.RefId);
                    break;
                case AlertType.VehicleMakeIdChanged:
                    // RefId is matched against the make list's Id; if no entry matches (for
                    // example the list is still empty), the make text becomes an empty string
                    // instead of throwing.
                    var make = VehicleMakeList.FirstOrDefault(m => m.Id == e.RefId);
                    var makeText = make != null ? make.Make : string.Empty;
                    // IsVehicleEdit chooses the target: true writes to SelectedVehicle, false to
                    // SelectedTrailer, and the same split repeats in each case below.
                    if (IsVehicleEdit)
                    {
                        if (SelectedVehicle != null)
                        {
                            SelectedVehicle.Make = makeText;
                            // Model text and ModelId are cleared because the model list is
                            // filtered by VehicleMakeId, so a model chosen under the previous make
                            // would no longer match the new make.
                            SelectedVehicle.Model = string.Empty;
                            SelectedVehicle.ModelId = null;
                        }
                    }
                    else
                    {
                        if (SelectedTrailer != null)
                        {
                            SelectedTrailer.Make = makeText;
                            SelectedTrailer.Model = string.Empty;
                            SelectedTrailer.ModelId = null;
                        }
                    }

                    break;
                case AlertType.VehicleModelIdChanged:
                    // Unlike the make case, only the model's display text is copied; ModelId is
                    // left as it is.
                    var model = VehicleModelList.FirstOrDefault(m => m.Id == e.RefId);
                    var theModel = model != null ? model.Model : string.Empty;
                    if (IsVehicleEdit)
                    {
                        if (SelectedVehicle != null)
                        {
                            SelectedVehicle.Model = theModel;
                        }
                    }
                    else
                    {
                        if (SelectedTrailer != null)
                        {
                            SelectedTrailer.Model = theModel;
                        }
                    }
                    break;
                case AlertType.VehicleBodyIdChanged:
                    var body = VehicleBodyList.FirstOrDefault(m => m.Id == e.RefId);
                    // Body and color entries supply their text through CodeValue rather than a
                    // name field; an unmatched id gives an empty string.
                    var bodyText = body != null ? body.CodeValue : string.Empty;
                    // This case and the color case read SelectedVehicle or SelectedTrailer without
                    // a null check, so they rely on the target being non-null, which the
                    // constructor's defaults ensure until a caller assigns null.
                    if (IsVehicleEdit)
                    {
                        SelectedVehicle.Body = bodyText;
                    }
                    else
                    {
                        SelectedTrailer.Body = bodyText;
                    }
                    break;
                case AlertType.VehicleColorIdChanged:
                    var color = VehicleColorList.FirstOrDefault(m => m.Id == e.RefId);
                    var colorText = color != null ? color.CodeValue : string.Empty;
                    if (IsVehicleEdit)
                    {
                        SelectedVehicle.Color = colorText;
                    }
                    else
                    {
                        SelectedTrailer.Color = colorText;
                    }
                    break;
                // Edit and remove requests are not handled here; they are raised again from this
                // model with the same RefId, so listeners of this model receive them.
                case AlertType.EditItem:
                    SendAlert(AlertType.EditItem, e.RefId);
                    break;
                case AlertType.RemoveItem:
                    SendAlert(AlertType.RemoveItem, e.RefId);
                    break;
            }
        }

        /// <summary>
        /// List of trailers
        /// </summary>
        private ObservableCollection<VehicleModel> _trailerCollection;
        /// <summary>
        /// List of trailers
        /// </summary>
        public ObservableCollection<VehicleModel> TrailerCollection
        {
            get { return _trailerCollection; }
            set
            {
                _trailerCollection = value;
                NotifyChanged("TrailerCollection");
            }
        }

        /// <summary>
        /// Transportation info for the current customer
        /// </summary>
        private DeliveryVehicleDataViewModel _transportationInfo;
        /// <summary>
        /// Transportation info for the current customer
        /// </summary>
        public DeliveryVehicleDataViewModel TransportationInfo
        {
            get { return _transportationInfo; }
            set
            {
                _transportationInfo = value;
                NotifyChanged("TransportationInfo");
            }
        }

        /// <summary>
        /// Belmevex body list
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList;
        /// <summary>
        /// Belmevex body list
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
        {
            get { return _vehicleBodyList; }
            set
            {
                _vehicleBodyList = value;
                NotifyChanged("VehicleBodyList");
            }
        }

        /// <summary>
        /// List of vehicles
        /// </summary>
        private ObservableCollection<VehicleModel> _vehicleCollection;
        /// <summary>
        /// List of vehicles
        /// </summary>
        public ObservableCollection<VehicleModel> VehicleCollection
        {
            get { return _vehicleCollection; }
            set
            {
                _vehicleCollection = value;
                NotifyChanged("VehicleCollection");
            }
        }

        /// <summary>
        /// Vehicle color list
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleColorList;
        /// <summary>
        /// Vehicle color list
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> VehicleColorList
        {
            get { return _vehicleColorList; }
            set
            {
                _vehicleColorList = value;
                NotifyChanged("VehicleColorList");
            }
        }

        /// <summary>
        /// Make list
        /// </summary>
        private ObservableCollection<VehicleMakeComboListViewModel> _vehicleMakeList;
        /// <summary>
        /// Make list
        /// </summary>
        public ObservableCollection<VehicleMakeComboListViewModel> VehicleMakeList
        {
            get { return _vehicleMakeList; }
            set
            {
                _vehicleMakeList = value;
                NotifyChanged("VehicleMakeList");
            }
        }

        /// <summary>
        /// Model list
        /// </summary>
        private ObservableCollection<VehicleModelComboListViewModel> _vehicleModelList;
        /// <summary>
        /// Model list
        /// </summary>
        public ObservableCollection<VehicleModelComboListViewModel> VehicleModelList
        {
            get { return _vehicleModelList; }
            set
            {
                _vehicleModelList = value;
                NotifyChanged("VehicleModelList");
            }
        }

        /// <summary>
        /// Gets cur _filteredVehicleModelList var
        /// </summary>
        private IEnumerable<VehicleModelComboListViewModel> _filteredVehicleModelList;
        /// <summary>
        /// Gets cur _filteredVehicleModelList var
        /// </summary>
        public IEnumerable<VehicleModelComboListViewModel> FilteredVehicleModelList
        {
            get { return _filteredVehicleModelList; }
            set
            {
                _filteredVehicleModelList = value;
                NotifyChanged("FilteredVehicleModelList");
            }
        }

        /// <summary>
        /// _filteredTrailerModelList
        /// </summary>
        private IEnumerable<VehicleModelComboListViewModel> _filteredTrailerModelList;
        /// <summary>
        /// FilteredTrailerModelList
        /// </summary>
        public IEnumerable<VehicleModelComboListViewModel> FilteredTrailerModelList
        {
            get { return _filteredTrailerModelList; }
            set
            {
                _filteredTrailerModelList = value;
                NotifyChanged("FilteredTrailerModelList");
            }
        }

        /// <summary>
        /// Gets the filtered vehicle model list
        /// </summary>
        /// <returns></returns>
        public IEnumerable<VehicleModelComboListViewModel> GetFilteredVehicleModelList()
        {
            // The result is a deferred LINQ query: SelectedVehicle and VehicleModelList are read
            // when the sequence is enumerated, not when this method returns. For example, with
            // MakeId A and models tagged A, A and B, enumeration yields the two A models.
            if (SelectedVehicle != null)
            {
                if (SelectedVehicle.MakeId != null)
                    return VehicleModelList.Where(m => m.VehicleMakeId == SelectedVehicle.MakeId);
            }
            // With no selected vehicle or no MakeId, an empty list is returned instead of the full
            // model list, so no models are offered until a make is chosen.
            return new List<VehicleModelComboListViewModel>();
        }

        /// <summary>
        /// Gets the filtered trailer model list
        /// </summary>
        /// <returns></returns>
        public IEnumerable<VehicleModelComboListViewModel> GetFilteredTrailerModelList()
        {
            // Mirrors the vehicle version but filters by the selected trailer's MakeId; both draw
            // from the same VehicleModelList.
            if (SelectedTrailer != null)
            {
                if (SelectedTrailer.MakeId != null)
                    return VehicleModelList.Where(m => m.VehicleMakeId == SelectedTrailer.MakeId);
            }
            return new List<VehicleModelComboListViewModel>();
        }

        /// <summary>
        /// Sets the appropriate vehicle or trailer filtered model list
        /// </summary>
        /// <param name="id">The identifier.</param>
        public void SetFilteredModelList(Guid? id)
        {
            // Only the filtered list for the current mode is rebuilt; the other one keeps whatever
            // value it had.
            if (IsVehicleEdit)
            {
                var mlist = GetFilteredVehicleModelList();
                // Assigning through the property, not the field, raises the change notification
                // for the filtered list.
                FilteredVehicleModelList = mlist;
            }
            else
            {
                var mlist = GetFilteredTrailerModelList();
                FilteredTrailerModelList = mlist;
            }
            // A null id leaves the selected item's ModelId unchanged; a non-null id is written to
            // the vehicle or trailer chosen by IsVehicleEdit.
            if (id != null)
            {
                if (IsVehicleEdit)
                {
                    if (SelectedVehicle != null)
                        SelectedVehicle.ModelId = id;
                }
                else
                {
                    if (SelectedTrailer != null)
                        SelectedTrailer.ModelId = id;
                }
                
            }
        }
    }
}
