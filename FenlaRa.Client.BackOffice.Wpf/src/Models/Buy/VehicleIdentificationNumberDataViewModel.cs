using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// One VIN row of a ticket's buy list. Make and model lists come from the parent edit view
    /// model, so new makes, models and styles added during decoding reach every row.
    /// </summary>
    public class VehicleIdentificationNumberDataViewModel : StandardViewModel
    {
        private VinStatus _status;
        private string _selectedPlateMonth;
        private string _selectedPlateYear;
        private string _selectedTitleYear;
        private string _vehicleIdNumber;
        private Guid? _vehicleMakeId;
        private List<VehicleMakeComboListViewModel> _vehicleMakeList = new List<VehicleMakeComboListViewModel>();

        /// <summary>
        /// Used to communicate with the parent edit view model.
        /// </summary>
        private readonly VehicleIdentificationNumberEditViewModel _parent;

        public VehicleIdentificationNumberDataViewModel(VehicleIdentificationNumberEditViewModel parent)
        {
            _parent = parent;

            // The make list is taken from the parent only when it already has entries, so an empty
            // parent list leaves the row's own empty list in place.
            if (_parent != null)
            {
                if (parent.VehicleMakeList.Any())
                {
                    VehicleMakeList = _parent.VehicleMakeList;
                }
            }
            // Fields are set in this order so the row begins blank and in manual status before the
            // validate command exists.
            Id = Guid.NewGuid();
            // Assigning through the property runs its setter; with the parent still in its initial
            // load this does not start a decode.
            VehicleIdNumber = string.Empty;
            VehicleMakeId = null;
            VehicleModelId = null;
            Year = null;
            BodyStyleId = null;
            ColorId = null;
            TitleNumber = string.Empty;
            TitleState = string.Empty;
            IsTitleReceived = false;
            IsValidated = false;
            // The parent is dereferenced here even though the block above checks it for null, so a
            // null parent fails at this point.
            TicketItemsId = _parent.TicketItemsId;
            VehicleModelView = new CollectionViewSource();
            // The filter has to be attached before Source is set so the first view built from the
            // parent's model list is already limited to the chosen make.
            VehicleModelView.Filter += VehicleModelFilter;
            VehicleModelView.SortDescriptions.Add(new SortDescription("Model", ListSortDirection.Ascending));
            VehicleModelView.Source = _parent.VehicleModelList;
            // The validate command passes skipLoad as true: it only reports an invalid VIN and
            // never overwrites make, model, style or year already on the row.
            VinValidateCommand = new ViewAction("Validate Vin", false, (a, o) => DecodeVin(true));
            Status = VinStatus.Manual;
            Disposition = VinDisposition.None;
            Transfer = true;
            LoadedFromDatabase = false;
        }

        /// <summary>
        /// Used to inform the system if the vehicle is to be transferred.
        /// </summary>
        public bool Transfer { get; set; }

        /// <summary>
        /// What should the system do with the vehicle associate with the VIN.
        /// </summary>
        public VinDisposition Disposition { get; set; }

        /// <summary>
        /// Where did this VIN come from?
        /// </summary>
        public VinStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyChanged("Status");
            }
        }

        /// <summary>
        /// ID of the VehicleIdentificationNumber.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Vehicle Identification Number.
        /// </summary>
        public string VehicleIdNumber
        {
            get { return _vehicleIdNumber; }
            set
            {
                _vehicleIdNumber = value;
                // Each edit of the VIN starts a service decode unless the parent is still loading
                // stored rows, so rows read from the database keep their saved values.
                if (!_parent.InitialLoad)
                {
                    DecodeVin();
                }
                NotifyChanged("VehicleIdNumber");
                // Text1 returns the VIN, so the list item text has to be refreshed along with the
                // VIN itself.
                NotifyChanged("Text1");
            }
        }

        public Guid? VehicleMakeId
        {
            get { return _vehicleMakeId; }
            set
            {
                _vehicleMakeId = value;
                NotifyChanged("VehicleMakeId");
                // A real make re-runs the model filter so only that make's models remain.
                // Guid.Empty means the make was cleared, so the model is cleared too. Null clears
                // nothing and leaves the view unrefreshed.
                if (_vehicleMakeId != Guid.Empty && _vehicleMakeId != null)
                {
                    VehicleModelView.View.Refresh();
                }
                else if (_vehicleMakeId == Guid.Empty)
                {
                    if (VehicleModelId != null)
                    {
                        VehicleModelId = null;
                        NotifyChanged("VehicleModelId");
                    }
                }
                NotifyChanged("VehicleModelView");
            }
        }

        /// <summary>
        /// ID of the VehicleModel.
        /// </summary>
        public Guid? VehicleModelId { get; set; }

        /// <summary>
        /// Year.
        /// </summary>
        public int? Year { get; set; }

        /// <summary>
        /// ID of the BodyStyle.
        /// </summary>
        public Guid? BodyStyleId { get; set; }

        /// <summary>
        /// ID of the Color.
        /// </summary>
        public Guid? ColorId { get; set; }

        /// <summary>
        /// Vehicle Title Number.
        /// </summary>
        public string TitleNumber { get; set; }

        /// <summary>
        /// Two-letter US state where the vehicle was titled.
        /// </summary>
        public string TitleState { get; set; }

        /// <summary>
        /// True if the title was received; otherwise false.
        /// </summary>
        public bool IsTitleReceived { get; set; }

        /// <summary>
        /// True to force the vehicle to the inventory; otherwise false.
        /// </summary>
        public bool IsValidated { get; set; }

        /// <summary>
        /// ID of the ticket item associated with this VehicleIdentificationNumber.
        /// </summary>
        public Guid TicketItemsId { get; set; }

        /// <summary>
        /// Vehicle license plate.
        /// </summary>
        public string LicensePlate { get; set; }

        /// <summary>
        /// Two-letter US state where the vehicle was plated.
        /// </summary>
        public string LicensePlateState { get; set; }

        /// <summary>
        /// List containing all of the Vehicle Makes that are present in the database.
        /// </summary>
        public List<VehicleMakeComboListViewModel> VehicleMakeList
        {
            get { return _vehicleMakeList; }
            set { _vehicleMakeList = value; }
        }

        /// <summary>
        /// Command that validates the VIN.
        /// </summary>
        public ViewAction VinValidateCommand { get; set; }

        /// <summary>
        /// List containing all of the Vehicle Models that are present in the database.
        /// </summary>
        public CollectionViewSource VehicleModelView { get; set; }

        /// <summary>
        /// List containing all of the US States and Territories.
        /// </summary>
        public List<EnumsForBinding<AbbreviatedUSTerritoriesandStates>> AbbreviatedStateList
        {
            get
            {
                // The Empty member exists only as a placeholder and is left out of the states
                // offered for selection.
                return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>().Where(e => e.Value != (int)AbbreviatedUSTerritoriesandStates.Select_a_state).ToList();
            }
        }

        /// <summary>
        /// List containing all of the Calendar Months.
        /// </summary>
        public List<string> CalendarMonthList
        {
            get
            {
                return ComboListRepository.GetCalendarMonths;
            }
        }

        /// <summary>
        /// List containing all of the Calendar Year.
        /// </summary>
        public List<string> CalendarYearList
        {
            get
            {
                return ComboListRepository.GetValidYears;
            }
        }

        /// <summary>
        /// User-selected license plate expiration calendar month.
        /// </summary>
        public string SelectedPlateMonth
        {
            get { return _selectedPlateMonth; }
            set
            {
                _selectedPlateMonth = value;

                // A null selection clears the month; any other text is converted by Month.ToInt.
                if (_selectedPlateMonth == null)
                    LicensePlateMonth = null;
                else
                    LicensePlateMonth = Month.ToInt(_selectedPlateMonth);
            }
        }

        /// <summary>
        /// User-selected license plate expiration calendar year.
        /// </summary>
        public string SelectedPlateYear
        {
            get { return _selectedPlateYear; }
            set
            {
                _selectedPlateYear = value;

                if (_selectedPlateYear == null)
                    LicensePlateYear = null;
                else
                {
                    // An unparsable year is stored as 0 rather than null, because TryParse leaves
                    // the out value at 0 on failure.
                    var parsedPlateYear = 0;
                    int.TryParse(_selectedPlateYear, out parsedPlateYear);
                    LicensePlateYear = parsedPlateYear;
                }
            }
        }
        /// <summary>
        /// User-selected vehicle year.
        /// </summary>
        public string SelectedTitleYear
        {
            get { return _selectedTitleYear; }
            set
            {
                _selectedTitleYear = value;

                if (_selectedTitleYear == null)
                    Year = null;
                else
                {
                    // As with the plate year, text that fails to parse becomes year 0, not null.
                    var parsedTitleYear = 0;
                    int.TryParse(_selectedTitleYear, out parsedTitleYear);
                    Year = parsedTitleYear;
                }
            }
        }
        /// <summary>
        /// Vehicle License Plate expiration month.
        /// </summary>
        public int? LicensePlateMonth { get; set; }

        /// <summary>
        /// Vehicle License Plate expiration year.
        /// </summary>
        public int? LicensePlateYear { get; set; }

        /// <summary>
        /// Used by the list item to display whether the vehicle is validated.
        /// </summary>
        public override string Number1
        {
            get { return "Validated: " + ((IsValidated == true) ? "Y" : "N"); }
        }

        /// <summary>
        /// Used by the list item to display the VIN.
        /// </summary>
        public override string Text1
        {
            get { return VehicleIdNumber; }
        }

        /// <summary>
        /// Used by the list item to display the title number.
        /// </summary>
        public override string Text2
        {
            get { return "Title #: " + TitleNumber; }
        }

        /// <summary>
        /// Used by the list item to display the title state.
        /// </summary>
        public override string Text3
        {
            // The label is read from text options under the ModelTooltip name, but the value shown
            // is the title state.
            get { return Helper.GetTextOptionsText(TextBindingName.ModelTooltip) + ": " + TitleState; }
        }

        /// <summary>
        /// Was the vehicle loaded from the database?
        /// </summary>
        public bool LoadedFromDatabase { get; set; }

        /// <summary>
        /// Filter out the models from all of the available models.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VehicleModelFilter(object sender, FilterEventArgs e)
        {
            // Placeholder items with no value are left with the default acceptance. All other
            // items must be model entries, or the cast throws.
            if (e.Item == null)
            {
                return;
            }
            var prod = (VehicleModelComboListViewModel)e.Item;
            // Models with no make match only while VehicleMakeId is also null.
            e.Accepted = prod.VehicleMakeId == VehicleMakeId;
        }
        
        /// <summary>
        /// Passes in a request to the server to check and see if a vehicle with the VIN exists.
        /// </summary>
        /// <param name="request">CheckVinExistsRequest details that will be passed to the server.</param>
        /// <returns>A details response from the server.</returns>
        public CheckVinExistsResponse CheckVinExists(CheckVinExistsRequest request)
        {
            // A null or mistyped service reply becomes a populated failure response, so callers
            // can read Success without a null check.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.CheckVinExists(request)) as CheckVinExistsResponse ?? ServiceHelper.PopulateNullResponse<CheckVinExistsResponse>();
        }

        /// <summary>
        /// Passes in a request to the server to get a decode of a VIN.
        /// </summary>
        /// <param name="request">GetVehicleIdentificationDecodeRequest details that will be passed to the server.</param>
        /// <returns>A details response from the server.</returns>
        private static GetVehicleIdentificationDecodeResponse GetVehicleIdentificationDecode(GetVehicleIdentificationDecodeRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetVehicleIdentificationDecode(request)) as GetVehicleIdentificationDecodeResponse ?? ServiceHelper.PopulateNullResponse<GetVehicleIdentificationDecodeResponse>();
        }

        /// <summary>
        /// Decodes the VIN through the service and loads the vehicle details.
        /// </summary>
        private void DecodeVin(bool skipLoad = false)
        {
            // A null VIN is not equal to string.Empty, so it still gets sent for decoding; only
            // the empty string is skipped.
            if (VehicleIdNumber != string.Empty)
            {
                // The service call runs on a worker. The callback runs later, after the user may
                // have typed more, so results for a VIN that is no longer current are ignored.
                var requestedVin = VehicleIdNumber;
                AsyncWorker.Execute(() => GetVehicleIdentificationDecode(new GetVehicleIdentificationDecodeRequest{VehicleIdentificationNumber = requestedVin}),
                    response =>
                    {
                        if (requestedVin != VehicleIdNumber)
                            return;
                        if (response.Success)
                        {
                            // Fields are filled only for a valid decode started by typing. The
                            // validate command (skipLoad) never changes fields and only reports an
                            // invalid VIN.
                            if (response.DecodedVehicleIdentificationNumber.IsValid && !skipLoad)
                            {
                                // The make is set first because its setter refreshes the model
                                // filter before the model ID is assigned.
                                VehicleMakeId = response.DecodedVehicleIdentificationNumber.VehicleMakeId;
                                VehicleModelId = response.DecodedVehicleIdentificationNumber.VehicleModelId;
                                BodyStyleId = response.DecodedVehicleIdentificationNumber.BodyStyleId;
                                if (response.DecodedVehicleIdentificationNumber.AddedMake)
                                {
                                    if (VehicleMakeId != null)
                                    {
                                        // The new make is added to the parent's shared list so
                                        // that this row and the others can select it.
                                        _parent.AddMake((Guid)VehicleMakeId, response.DecodedVehicleIdentificationNumber.DecodedText.Make);
                                        Controller.Notification(response.DecodedVehicleIdentificationNumber.DecodedText.Make + Environment.NewLine + " was Added to Auto Makes");
                                    }
                                }
                                if (response.DecodedVehicleIdentificationNumber.AddedModel)
                                {
                                    if (VehicleMakeId != null)
                                    {
                                        // The model ID is cast without a null check, so a response
                                        // that flags an added model but has no model ID throws
                                        // here.
                                        if (VehicleMakeId != null) _parent.AddModel((Guid)VehicleModelId, (Guid)VehicleMakeId, response.DecodedVehicleIdentificationNumber.DecodedText.Model);
                                        Controller.Notification(response.DecodedVehicleIdentificationNumber.DecodedText.Model + Environment.NewLine + " was Added to Auto Models");
                                    }
                                }
                                if (response.DecodedVehicleIdentificationNumber.AddedStyle)
                                {
                                    if (BodyStyleId != null)
                                    {
                                        _parent.AddStyle((Guid)BodyStyleId, response.DecodedVehicleIdentificationNumber.DecodedText.Style);
                                        Controller.Notification(response.DecodedVehicleIdentificationNumber.DecodedText.Style + Environment.NewLine + " was Added to Auto Body Syles");
                                    }
                                }
                                // Year1 is applied at once. When Year2 is also present, the prompt
                                // below may replace it with the year the user picks.
                                Year = response.DecodedVehicleIdentificationNumber.Year1;
                                SelectedTitleYear = response.DecodedVehicleIdentificationNumber.Year1.ToString();

                                if (response.DecodedVehicleIdentificationNumber.Year2 != null)
                                {
                                    // The question is queued at application-idle priority, so the
                                    // notifications below run first and the screen shows Year1
                                    // while the user decides.
                                    MessageBoxHelper.ShowQuestion("What is the model year of the vehicle?", "Model Year Discrepancy", actions: new List<ViewAction>
                                    {
                                        new MessageBoxViewAction(response.DecodedVehicleIdentificationNumber.Year1.ToString(), false, (x, y) =>
                                        {
                                            Year = response.DecodedVehicleIdentificationNumber.Year1;
                                            SelectedTitleYear = response.DecodedVehicleIdentificationNumber.Year1.ToString();
                                            NotifyChanged("Year");
                                            NotifyChanged("SelectedTitleYear");
                                        }),
                                        new MessageBoxViewAction(response.DecodedVehicleIdentificationNumber.Year2.ToString(), false, (x, y) =>
                                        {
                                            Year = response.DecodedVehicleIdentificationNumber.Year2;
                                            SelectedTitleYear = response.DecodedVehicleIdentificationNumber.Year2.ToString();
                                            NotifyChanged("Year");
                                            NotifyChanged("SelectedTitleYear");
                                        })
                                    }, priority: DispatcherPriority.ApplicationIdle);
                                }
                                NotifyChanged("Year");
                                NotifyChanged("SelectedTitleYear");
                                NotifyChanged("BodyStyleId");
                                NotifyChanged("VehicleMakeId");
                                // The model view is refreshed before the model ID notification so
                                // the combo already holds the new make's models when it looks for
                                // the selected one.
                                VehicleModelView.View.Refresh();
                                NotifyChanged("VehicleModelId");
                            }
                            else if (!response.DecodedVehicleIdentificationNumber.IsValid && skipLoad)
                                Controller.Notification("This is not a Valid" + Environment.NewLine + "VIN created since 1980.");
                        }
                        else
                        {
                            Controller.Notification(response.FailureInformation);
                            
                        }
                    }, this, ModelStatus.InquiryData);
            }
        }
    }
}
