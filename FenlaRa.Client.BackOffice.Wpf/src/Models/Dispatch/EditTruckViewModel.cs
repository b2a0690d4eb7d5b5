/*
 * Backs the window for creating or editing one truck. The constructor starts a chain of
 * asynchronous loads: the permitted yards come first, then four lookup lists whose results arrive
 * together in one callback, and last either the stored truck or default values. Because of this
 * order, the truck's values are mapped only after the combo lists they refer to have been filled.
 * The label properties read localized strings from the text options. The Save action checks yard
 * and truck type, sends the mapped truck to the back-office service and closes the view on
 * success. Each service wrapper replaces a null response with a populated one, so callbacks can
 * read Success directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// View Model for the truck entity.
    /// </summary>
    public class EditTruckViewModel : ViewModel, IViewModelExtended
    {
        #region Class Constructors/Destructors

        /// <summary>
        /// Passing Guid.Empty opens a blank truck filled by LoadDefaults, and any other id loads
        /// that truck from the service once the lookup lists are in. The constructor only starts
        /// the yard load, so every property keeps its default until the asynchronous callbacks run.
        /// </summary>
        public EditTruckViewModel(Guid id)
        {
            LoadYardList(id);
            // The actions are registered right away, so the Save and Cancel buttons exist even
            // while the data is still loading.
            LoadActions();
        }

        #endregion

        #region Display Properties
        #region TextOptions data

        public string ActiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ActiveText); }
        }

        public string InactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NotActiveText); }
        }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.EditTruckViewTitleText); }
        }

        public string GeneralDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GeneralText); }
        }

        public string MaintenanceDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MaintenanceText); }
        }

        public string SelectYardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SelectYardText); }
        }

        public string TypeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TruckTypeText); }
        }

        public string FuelTypeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FuelTypeText); }
        }

        public string StatusDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.StatusText); }
        }

        public string TruckNumberDisplay
        {
            // The localized word gets a literal " #" appended, so a text of "Truck" is shown as
            // "Truck #".
            get { return Helper.GetTextOptionsText(TextBindingName.TruckText) + " #"; }
        }

        public string DescriptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DescriptionText); }
        }

        public string VinDisplay
        {
            // This reads the text list directly instead of going through Helper and compares the
            // enum values as ints. First throws if no entry carries the VinText code, so the
            // getter does not fall back to an empty label.
            get { return TextOptions.TextList.First(t => (int) t.BindingCodeEnum == (int) TextBindingName.VinText).Text + " #"; }
        }

        public string InServiceDisplay
        {
            // Same direct lookup as VinDisplay but without the " #" suffix.
            get { return TextOptions.TextList.First(t => (int) t.BindingCodeEnum == (int) TextBindingName.InServiceText).Text; }
        }

        public string TagNumberDisplay
        {
            // Compares the enum values directly, without the int casts used by the neighbouring
            // properties.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagNumberText).Text; }
        }

        public string RfidNumberDisplay
        {
            // Adds " #" to the RFID label, as TruckNumberDisplay and VinDisplay do.
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.RfidText).Text + " #"; }
        }

        public string LastServiceDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LastServiceText); }
        }

        public string NextServiceDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NextServiceText); }
        }

        public string LastServiceMileageDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LastServiceMileageText); }
        }

        public string NextServiceMileageDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NextServiceMileageText); }
        }

        public string TagExpirationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TagExpirationText); }
        }

        public string TagRenewalDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TagRenewalText); }
        }

        public string InspectionStickerExpirationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InspectionStickerExpirationText); }
        }

        public string InspectionStickerRenewalDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InspectionStickerRenewalText); }
        }

        public string IsDisabledDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsDisabledText); }
        }

        public string MileageDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MileageText); }
        }

        public string DetailsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DetailsText); }
        }

        public string YearDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.YearText); }
        }

        public string MakeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MakeText); }
        }

        public string ModelDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ModelText); }
        }

        public string WheelBaseDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WheelBaseText); }
        }

        public string TireSizeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TireSizeText); }
        }

        #endregion
        #endregion

        #region Class Variables
        /// <summary>
        /// _isActive and _isDisabled are kept as opposites by both setters. Writing either property
        /// updates the other field directly, without going through its setter.
        /// </summary>
        private bool _isActive;
        private bool _isDisabled;
        private DateTime? _lastServiceDate;
        private DateTime? _nextServiceDate;
        private DateTime? _tagExpiration;
        private DateTime? _tagRenewalDate;
        private DateTime? _inspectionStickerExpiration;
        private DateTime? _inspectionStickerRenewal;
        /// <summary>
        /// InServiceDate is not nullable, unlike the other dates, so LoadDefaults gives it
        /// DateTime.Now rather than null.
        /// </summary>
        private DateTime _inServiceDate;
        private int? _year;
        private string _make;
        private string _model;
        private int? _wheelBase;
        private int? _tireSize;


        #endregion

        #region Class Properties

        /// <summary>
        /// Plain auto-properties such as this one raise no change notification. The view shows
        /// their new values only when NotifyChanged(string.Empty) refreshes every binding, as
        /// LoadDefaults and LoadData do.
        /// </summary>
        public Guid Id { get; set; }

        public Guid OriginatingYardId { get; set; }

        public Guid TruckTypeId { get; set; }

        public Guid? FuelTypeUdlvId { get; set; }

        public Guid? TruckStatusUdlvId { get; set; }

        public string TruckNumber { get; set; }

        public string Description { get; set; }

        public string VehicleIdentificationNumber { get; set; }

        public DateTime InServiceDate
        {
            get { return _inServiceDate; }
            set
            {
                _inServiceDate = value;
                NotifyChanged("InServiceDate");
            }
        }

        public string TagNumber { get; set; }

        public string RfidNumber { get; set; }

        public DateTime? LastServiceDate
        {
            get { return _lastServiceDate; }
            set
            {
                _lastServiceDate = value;
                NotifyChanged("LastServiceDate");
            }
        }

        public DateTime? NextServiceDate
        {
            get { return _nextServiceDate; }
            set
            {
                _nextServiceDate = value;
                NotifyChanged("NextServiceDate");
            }
        }

        /// <summary>
        /// The mileage values are nullable, so "no recorded service" (null) is different from zero
        /// miles.
        /// </summary>
        public long? LastServiceMileage { get; set; }

        public long? NextServiceMileage { get; set; }

        public DateTime? TagExpiration
        {
            get { return _tagExpiration; }
            set
            {
                _tagExpiration = value;
                NotifyChanged("TagExpiration");
            }
        }

        public DateTime? TagRenewalDate
        {
            get { return _tagRenewalDate; }
            set
            {
                _tagRenewalDate = value;
                NotifyChanged("TagRenewalDate");
            }
        }

        public DateTime? InspectionStickerExpiration
        {
            get
            {
                return _inspectionStickerExpiration;
            }
            set
            {
                _inspectionStickerExpiration = value;
                NotifyChanged("InspectionStickerExpiration");
            }
        }

        public DateTime? InspectionStickerRenewal
        {
            get { return _inspectionStickerRenewal; }
            set
            {
                _inspectionStickerRenewal = value;
                NotifyChanged("InspectionStickerRenewal");
            }
        }

        public DateTime DateCreated { get; set; }

        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }

        public long CurrentMileage { get; set; }

        public int? Year
        {
            get { return _year; }
            set
            {
                _year = value;
                NotifyChanged("Year");
            }
        }

        public string Make
        {
            get { return _make; }
            set
            {
                _make = value;
                NotifyChanged("Make");
            }
        }

        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                NotifyChanged("Model");
            }
        }

        public int? WheelBase
        {
            get { return _wheelBase; }
            set
            {
                _wheelBase = value;
                NotifyChanged("WheelBase");
            }
        }

        public int? TireSize
        {
            get { return _tireSize; }
            set
            {
                _tireSize = value;
                NotifyChanged("TireSize");
            }
        }

        /// <summary>
        /// Setting IsActive also clears or sets _isDisabled and announces IsActive and
        /// InactiveVisible. IsDisabled itself is not announced here.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
                _isDisabled = !value;
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }

        }

        //For use in a binding to determine if the inactive tag should be visible on windows
        public Visibility InactiveVisible
        {
            // Derived from IsActive only, with no field of its own, so it changes only when the
            // IsActive setter raises its notification.
            get { return IsActive ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// The IsDisabled setter flips _isActive but announces only IsDisabled. LoadData therefore
        /// assigns IsActive after mapping, which raises the IsActive and InactiveVisible
        /// notifications.
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        private ObservableCollection<VehicleModelComboListViewModel> _modelList = new ObservableCollection<VehicleModelComboListViewModel>();
        /// <summary>
        /// The make and model lists are swapped out whole by LoadVehicleLists, so their setters
        /// raise a notification for the bindings to follow the new collection.
        /// </summary>
        public ObservableCollection<VehicleModelComboListViewModel> ModelList
        {
            get
            {
                return _modelList;
            }
            set
            {
                _modelList = value;
                NotifyChanged("ModelList");
            }
        }

        private ObservableCollection<VehicleMakeComboListViewModel> _makeList = new ObservableCollection<VehicleMakeComboListViewModel>();
        public ObservableCollection<VehicleMakeComboListViewModel> MakeList
        {
            get
            {
                return _makeList;
            }
            set
            {
                _makeList = value;
                NotifyChanged("MakeList");
            }
        }

        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// This setter raises no notification, so a newly assigned collection would not reach
        /// existing bindings. LoadYardList clears and refills the same instance instead.
        /// </summary>
        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _statusList = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Filled by LoadComboListData, which only appends. Calling it twice would add the statuses
        /// a second time.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> StatusList
        {
            get { return _statusList; }
            set { _statusList = value; }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _fuelTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> FuelTypeList
        {
            get { return _fuelTypeList; }
            set { _fuelTypeList = value; }
        }

        private ObservableCollection<TruckTypeDataViewModel> _truckTypes = new ObservableCollection<TruckTypeDataViewModel>();
        public ObservableCollection<TruckTypeDataViewModel> TruckTypes
        {
            get { return _truckTypes; }
            set { _truckTypes = value; }
        }

        /// <summary>
        /// Handler for IViewModelExtended, returns if the close command was fired (cancel button or similar event).
        /// </summary>
        public bool IsCancel { get; set; }

        #endregion

        #region Class Methods

        /// <summary>
        /// Loads default actions (to be executed from the buttons on the view)
        /// </summary>
        private void LoadActions()
        {
            // Save goes through PreSave for validation, not straight to SaveData. The false
            // argument is passed the same way for both actions.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SaveButtonText), false,
                (a, o) => PreSave(),
                null, iconName: "CODE.Framework-Icon-Save"));

            // Cancel is handed null as its argument.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelButtonText), false,
                (a, o) => this.Cancel(null),
                null, iconName: "CODE.Framework-Icon-ClosePane"));
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // The as cast yields null both when the call returns nothing and when it returns
            // another type. The check below turns either case into a populated response, so the
            // callback can read Success without a null test. Every service wrapper in this class
            // follows the same pattern.
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            }

            return response;
        }

        private void LoadYardList(Guid id)
        {
            // The third argument, this, is passed to AsyncWorker with the model; the worker for
            // the lookup lists is started without it.
            AsyncWorker.Execute(
                () => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // The list is cleared before refilling, so a repeated load replaces the
                        // yards instead of adding to them.
                        YardList.Clear();

                        // Disabled yards are dropped first, then duplicates are removed by Id,
                        // keeping the first one in response order. For example, yards A, A and B
                        // (disabled) leave only A.
                        foreach (var resultYard in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()))
                        {
                            var yardModel = new YardListDataViewModel();
                            resultYard.Map(yardModel);
                            YardList.Add(yardModel);
                        }

                        // The lookup lists are requested only after the yards have arrived. When
                        // the request fails, only the error is shown and the chain stops here, so
                        // neither the lookup lists nor the truck are loaded.
                        LoadPreliminaryLists(id);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        private void LoadPreliminaryLists(Guid id)
        {
            // Four requests run first: vehicle statuses, fuel types, truck types, and vehicle
            // makes and models. The last lambda receives their responses in the same order as r1
            // to r4.
            AsyncWorker.Execute(
                () => GetUserDefinedListValuesQuickInformation(
                    new GetUserDefinedListValuesQuickInformationRequest
                    {
                        UserDefined =
                            UserDefinedType.VehicleStatus
                    }),
                
                () => GetUserDefinedListValuesQuickInformation(
                    new GetUserDefinedListValuesQuickInformationRequest
                    {
                        UserDefined =
                            UserDefinedType.FuelType
                    }),

                () => GetTruckTypeList(new GetTruckTypeListRequest()),

                () => GetVehicleComboLists(new GetVehicleComboListsRequest { OnlyEnabled = false }),

                (r1, r2, r3, r4) =>
                {
                    // Each response is checked on its own. A failure only posts a status message
                    // and skips that list, while the other lists still fill.
                    if (r1.Success)
                    {
                        LoadComboListData(UserDefinedType.VehicleStatus, r1);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r1.FailureInformation);
                    }

                    if (r2.Success)
                    {
                        LoadComboListData(UserDefinedType.FuelType, r2);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r2.FailureInformation);
                    }

                    if (r3.Success)
                    {
                        SetTruckTypeCollection(r3.TruckTypes);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r3.FailureInformation);
                    }

                    
                    if (r4.Success)
                    {
                        LoadVehicleLists(r4);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r4.FailureInformation);
                    }

                    // Reached whether or not the four loads succeeded, so the truck is mapped even
                    // if some combo lists stayed empty.
                    LoadData(id);
                });
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            }

            return response;
        }

        private static GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckTypeList(request)) as GetTruckTypeListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTruckTypeListResponse>();
            }

            return response;
        }

        private void LoadComboListData(UserDefinedType type, GetUserDefinedListValuesQuickInformationResponse response)
        {
            // Only FuelType and VehicleStatus are handled. Any other type is ignored without
            // error.
            switch (type)
            {
                case UserDefinedType.FuelType:
                    // Each value is reduced to its Id and CodeValue. Id is what FuelTypeUdlvId and
                    // TruckStatusUdlvId hold.
                    foreach (var item in response.UserDefinedListValues)
                    {
                        FuelTypeList.Add(new UserDefinedComboListViewModel
                        {
                            Id = item.Id,
                            CodeValue = item.CodeValue
                        });
                    }
                    break;
                case UserDefinedType.VehicleStatus:
                    foreach (var item in response.UserDefinedListValues)
                    {
                        StatusList.Add(new UserDefinedComboListViewModel
                        {
                            Id = item.Id,
                            CodeValue = item.CodeValue
                        });
                    }
                    break;
            }
        }

        private void SetTruckTypeCollection(IEnumerable<TruckTypeInformation> truckTypeCollection)
        {
            TruckTypes.Clear();

            // Duplicates by Id keep their first occurrence, and the rest are sorted by
            // Description. For example, types with Descriptions "Tanker" and "Box" in that order
            // end up as Box, Tanker.
            foreach (var result in truckTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var model = new TruckTypeDataViewModel();
                result.Map(model);
                TruckTypes.Add(model);
            }
        }

        private void LoadDefaults()
        {
            // A new truck gets a fresh Id here, so the save request sends a non-empty identifier.
            Id = Guid.NewGuid();
            // The originating yard comes from YardOptions, so PreSave's yard check passes for a
            // new truck whenever that option is set.
            OriginatingYardId = YardOptions.YardId;
            // TruckTypeId starts as Guid.Empty, so PreSave refuses to save until the user picks a
            // type.
            TruckTypeId = Guid.Empty;
            FuelTypeUdlvId = null;
            TruckStatusUdlvId = null;
            TruckNumber = string.Empty;
            Description = string.Empty;
            VehicleIdentificationNumber = string.Empty;
            InServiceDate = DateTime.Now;
            TagNumber = string.Empty;
            RfidNumber = string.Empty;
            LastServiceDate = null;
            NextServiceDate = null;
            LastServiceMileage = null;
            NextServiceMileage = null;
            TagExpiration = null;
            TagRenewalDate = null;
            InspectionStickerExpiration = null;
            InspectionStickerRenewal = null;
            // Setting IsDisabled to false also makes _isActive true, but IsActive and
            // InactiveVisible are announced only by the full refresh below.
            IsDisabled = false;
            DateCreated = DateTime.Now;
            CurrentMileage = 0;
            Year = null;
            Make = string.Empty;
            Model = string.Empty;
            WheelBase = null;
            TireSize = null;

            // An empty property name tells WPF bindings that every property changed. This is
            // needed because most of the values set above are auto-properties that raise no
            // notification.
            NotifyChanged(string.Empty);
        }

        private static GetTruckResponse GetTruck(GetTruckRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruck(request)) as GetTruckResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTruckResponse>();
            }

            return response;
        }

        private void LoadData(Guid id)
        {
            // Guid.Empty marks a new truck, and any other id is fetched from the service.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(
                    () => GetTruck(new GetTruckRequest { TruckId = id }),
                    response =>
                    {
                        if (response.Success)
                        {
                            // Copies the service truck's values onto this model's properties,
                            // including the plain auto-properties that do not notify.
                            response.Truck.Map(this);
                            // Assigning IsActive after the map keeps the pair consistent and
                            // raises IsActive and InactiveVisible, which mapping IsDisabled alone
                            // does not.
                            IsActive = !IsDisabled;
                            // Refreshes every binding so that the auto-properties filled by the
                            // map appear in the view.
                            NotifyChanged(string.Empty);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },
                    this);
            }
            else
            {
                LoadDefaults();
            }
        }

        private void PreSave()
        {
            // Checks run in order and stop at the first failure. A missing yard is reported even
            // when the truck type is missing too, and nothing is sent.
            if (OriginatingYardId == Guid.Empty)
            {
                // This message, and the truck type one below, are looked up with First, which
                // throws if the text list has no matching entry.
                MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.YardRequiredText).Text);
                return;
            }

            if (TruckTypeId == Guid.Empty)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == (int)TextBindingName.TruckTypeSelectText).Text);
                return;
            }

            // Only the yard and the truck type are checked. Every other field is sent as entered.
            SaveData();
        }

        private static SaveTruckResponse SaveTruck(SaveTruckRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTruck(request)) as SaveTruckResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTruckResponse>();
            }

            return response;
        }

        private void SaveData()
        {
            // The model is mapped onto a TruckInformation on the calling thread, before the worker
            // starts, and that object becomes the request's Truck.
            var mappedModel = new TruckInformation();
            this.Map(mappedModel);

            AsyncWorker.Execute(
                () => SaveTruck(new SaveTruckRequest { Truck = mappedModel }),
                response =>
                {
                    if (response.Success)
                    {
                        // The view closes only after a successful save. On failure it stays open
                        // with the entered values, so the user can retry.
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        private static GetVehicleComboListsResponse GetVehicleComboLists(GetVehicleComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVehicleComboLists(request)) as GetVehicleComboListsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetVehicleComboListsResponse>();
            }

            return response;
        }

        private void LoadVehicleLists(GetVehicleComboListsResponse response)
        {
            // The makes and models are converted into new observable collections and assigned
            // through the setters, whose notifications rebind the combo boxes. Unlike the fuel
            // type and status lists, these two are replaced rather than appended to.
            MakeList = response.VehicleMakes.ConvertToObservableType<VehicleMakeInformation, VehicleMakeComboListViewModel>();
            ModelList = response.VehicleModels.ConvertToObservableType<VehicleModelInformation, VehicleModelComboListViewModel>();
        }

        #endregion


    }
}
