/*
 * Holds the customer identification fields filled from an ID scan and moves scan results into
 * them. The constructor registers each instance with ScannerObject, and the Closed handler removes
 * it. GetScanInput routes a scan response down one of three paths. A remote image-only scan copies
 * just the image. A remote full scan waits for a CustomerScanViewModel to close. A local scan
 * opens the Customer/Scan view, whose result can trigger a duplicate-customer check and a
 * ListDuplicates view before PopulateScannerModel copies the fields. When the instance is a
 * CustomerEditViewModel, scanned hair color, eye color and sex are matched against its lists, and
 * AddNewUdlv can add a missing value through the back-office service.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using ScannerUtility;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    // Base class for ViewModels used with the scanner
    public class ScannerViewModel : ViewModelWithErrors, IScanner
    {
        /// <summary>
        /// Holds whatever ScannerObject.InitializeScanner returns; it is assigned only when OCR
        /// scanning is enabled and otherwise stays null.
        /// </summary>
        private object _scanner;
        private string _hairColor;
        private string _lastName;
        private string _middleName;
        private string _nameSuffix;
        private string _address;
        private string _idNumber;
        private DateTime? _idExpires;
        private string _county;
        private string _city;
        private string _idState;
        private string _zip;
        private string _height;
        private string _weight;
        private string _firstName;
        private string _state;
        private DateTime? _birthDate;
        /// <summary>
        /// Static, so a value set through DeleteUpdate on one view model is seen by every instance
        /// of this class and its subclasses.
        /// </summary>
        private static bool _deleteUpdate;
        private string _eyeColor;

        public ScannerViewModel()
        {
            // Registers this instance so ScannerObject can reach it; ClosedEvent, wired on the
            // next line, removes it again, so the two must stay paired or closed views remain
            // registered.
            ScannerObject.AddViewModel(this);
            Closed += ClosedEvent;
            // Going through the properties raises change notifications, so bound fields start as
            // empty strings rather than null; the two dates start as null.
            FirstName = string.Empty;
            LastName = string.Empty;
            MiddleName = string.Empty;
            Suffix = string.Empty;
            Address1 = string.Empty;
            IdNumber = string.Empty;
            IdExpires = null;
            County = string.Empty;
            City = string.Empty;
            IdState = string.Empty;
            Zip = string.Empty;
            Height = string.Empty;
            Weight = string.Empty;
            HairColor = string.Empty;
            EyeColor = string.Empty;
            Sex = string.Empty;
            BirthDate = null;
            // The scanner is initialized only when this computer's settings enable OCR scanning.
            if (ComputerSettings.OcrScannerEnabled)
            {
                InitializeScanner();
            }
        }

        private async void InitializeScanner()
        {
            _scanner = ScannerObject.InitializeScanner();
        }

        #region Implementation of IScanner

        /// <summary>
        /// A new id is generated for each instance at construction; the setter allows it to be
        /// replaced.
        /// </summary>
        private Guid _viewModelId = Guid.NewGuid();
        public Guid ViewModelId
        {
            get { return _viewModelId; }
            set { _viewModelId = value; }
        }

        public string FirstName
        {
            get { return _firstName; }
            set 
            { 
                _firstName = value;
                NotifyChanged("FirstName");
                // Also raises CustomerDisplayName so any binding to that name refreshes when the
                // first name changes.
                NotifyChanged("CustomerDisplayName");
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set 
            { 
                _lastName = value;
                NotifyChanged("LastName");
                // Also raises CustomerDisplayName so any binding to that name refreshes when the
                // last name changes.
                NotifyChanged("CustomerDisplayName");
            }
        }

        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                _middleName = value;
                NotifyChanged("MiddleName");
            }
        }

        public string Suffix
        {
            get { return _nameSuffix; }
            set
            {
                _nameSuffix = value;
                NotifyChanged("Suffix");
            }
        }

        public string Address1
        {
            get { return _address; }
            set
            {
                _address = value;
                NotifyChanged("Address1");
            }
        }

        public string IdNumber
        {
            get { return _idNumber; }
            set
            {
                _idNumber = value;
                NotifyChanged("IdNumber");
            }
        }

        public DateTime? IdExpires
        {
            get { return _idExpires; }
            set
            {
                _idExpires = value;
                NotifyChanged("IdExpires");
            }
        }

        public string County
        {
            get { return _county; }
            set
            {
                _county = value;
                NotifyChanged("County");
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                NotifyChanged("City");
            }
        }

        public string IdState
        {
            get { return _idState; }
            set
            {
                _idState = value;
                NotifyChanged("IdState");
            }
        }

        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                NotifyChanged("State");
            }
        }

        public string Zip
        {
            get { return _zip; }
            set
            {
                _zip = value;
                NotifyChanged("Zip");
            }
        }

        public string Height
        {
            get { return _height; }
            set
            {
                _height = value;
                NotifyChanged("Height");
            }
        }

        public string Weight
        {
            get { return _weight; }
            set
            {
                _weight = value;
                NotifyChanged("Weight");
            }
        }

        public string HairColor
        {
            get { return _hairColor; }
            set
            {
                _hairColor = value;
                NotifyChanged("HairColorUdlvId");
            }
        }

        public string EyeColor
        {
            get { return _eyeColor; }
            set
            {
                _eyeColor = value;
                NotifyChanged("EyeColorUdlvId");
            }
        }

        public string Sex { get; set; }

        public DateTime? BirthDate
        {
            get { return _birthDate; }
            set
            {
                _birthDate = value;
                NotifyChanged("BirthDate");
            }
        }

        public bool DeleteUpdate
        {
            // Reads and writes the static _deleteUpdate, so this instance property reflects a
            // value shared by all instances.
            get { return _deleteUpdate; }
            set { _deleteUpdate = value; }
        }

        /// <summary>
        /// Static and shared by all instances; GetDuplicateInputClosed sets it to the scanned
        /// customer's id when the duplicate list reports DeleteAdded.
        /// </summary>
        public static Guid OldCustomerId { get; set; }

        public Guid CustomerId { get; set; }

        public string ImageFullPath { get; set; }

        private BitmapImage _idImage;

        public BitmapImage IdImage
        {
            get { return _idImage; }
            set
            {
                // Besides notifying IdImage, InvalidateAllActions is called so the view model's
                // actions re-evaluate their state whenever the image changes.
                _idImage = value;
                NotifyChanged("IdImage");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// When true, an accepted local scan is checked for duplicate customers in
        /// GetScanInputClosed before the fields are filled.
        /// </summary>
        public bool IsNewCustomer { get; set; }

        public bool DuplicatesChecked { get; set; }

        /// <summary>
        /// Selects the remote path in GetScanInput; ImageOnly then decides whether only the image
        /// or all fields are taken from the scan.
        /// </summary>
        public bool RemoteScan { get; set; }

        public bool ImageOnly { get; set; }

        /// <summary>
        /// The setter replaces the collection without raising a change notification, so bindings
        /// keep the old collection.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _idTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> IdTypeList
        {
            get { return _idTypeList; }
            set { _idTypeList = value; }
        }

        private Guid? _idTypeUdlvId;
        public Guid? IdTypeUdlvId
        {
            get { return _idTypeUdlvId; }
            set
            {
                _idTypeUdlvId = value;
                NotifyChanged("IdTypeUdlvId");
            }
        }

        private ObservableCollection<UserDefinedComboListViewModel> _customerIndustryList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> CustomerIndustryList
        {
            get { return _customerIndustryList; }
            set { _customerIndustryList = value; }
        }

        private Guid? _customerIndustryUdlvId;
        public Guid? IndustryUdlvId
        {
            get { return _customerIndustryUdlvId; }
            set
            {
                _customerIndustryUdlvId = value;
                NotifyChanged("IndustryUdlvId");
            }
        }

        public static CustomerEditViewModel VirtualModel;


        /// <summary>
        /// Three paths. With RemoteScan and ImageOnly, the image is taken straight from the
        /// response. With RemoteScan alone, a CustomerScanViewModel is built from the response and
        /// its Closing event fills this model. Otherwise the Customer/Scan view opens, and
        /// GetScanInputClosed handles the result.
        /// </summary>
        public void GetScanInput(GetIdentifierInformationResponse response)
        {
            if (RemoteScan)
            {
                if (ImageOnly)
                {
                    PopulateScannerImage(response);
                }
                else
                {
                    var viewModel = new CustomerScanViewModel(CustomerId, response, true);
                    // The lambda captures viewModel, so the handler receives the scan model itself
                    // rather than the event sender.
                    viewModel.Closing += (a, o) => GetRemoteScanInputClosed(viewModel, o);
                }
            }
            else
            {
                Controller.Action("Customer", "Scan", new { customerId = CustomerId, scanViewModel = response }, new ViewResultEventSinks { ViewClosed = GetScanInputClosed });
            }

            // When ScannerObject holds more than one scan view model after this call, the first
            // one in its collection is closed.
            if (ScannerObject.CScanViewModelCollection.Count > 1)
            {
                ScannerObject.CScanViewModelCollection.First().Close();
            }
        }

        private void GetRemoteScanInputClosed(CustomerScanViewModel scanViewModel, EventArgs e)
        {
            // Runs when the remote scan view is closing; image-only mode copies just the image,
            // otherwise every field is copied.
            if (ImageOnly)
            {
                PopulateScannerImage(scanViewModel);
            }
            else
            {
                PopulateScannerModel(scanViewModel);
            }
        }

        private void GetScanInputClosed(object sender, ViewResultEventArgs args)
        {
            var scanViewModel = args.ViewResult.Model as CustomerScanViewModel;
            // Nothing changes if the view returned another model type or the user did not accept
            // the scan.
            if (scanViewModel == null || !scanViewModel.ScanAccepted) return;
            if (IsNewCustomer)
            {
                // New customers are checked for duplicates by ID number and state before the
                // scanned fields are copied in.
                CheckForDuplicateCustomer(scanViewModel);
            }
            PopulateScannerModel(scanViewModel);
        }

        private void GetDuplicateInput(CheckForDuplicateCustomerResponse response, CustomerScanViewModel scanViewModel)
        {
            // Passes the matching customer ids and the scan model to the ListDuplicates view;
            // GetDuplicateInputClosed handles its result.
            Controller.Action("Customer", "ListDuplicates", new { duplicateCustomerList = response.CustomerIdList, customerScanViewModel = scanViewModel }, new ViewResultEventSinks { ViewClosed = GetDuplicateInputClosed });
        }

        private void GetDuplicateInputClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerDuplicateListViewModel;
            if (viewModel == null)
            {
                return;
            }
            // Records in the shared static state that a delete-and-update was chosen, together
            // with the id of the scanned customer.
            if (viewModel.DeleteAdded)
            {
                DeleteUpdate = true;
                OldCustomerId = viewModel.ScanViewModel.CustomerId;
            }
            // With no existing customer selected (an empty id), or when BuyActive is set, the
            // first registered edit view model is pointed at the scan. It then loads the selected
            // id's data and certificate lists and is removed from ScannerObject's collection.
            // Otherwise this view is closed. The collection must hold at least one edit view
            // model, since First throws on an empty one.
            if (viewModel.SelectedCustomer.Id == Guid.Empty || ComputerSettings.BuyActive)
            {
                var virtualViewModel = ScannerObject.CEditViewModelCollection.First();
                virtualViewModel.IsAdd = false;
                virtualViewModel.ScanViewModel = viewModel.ScanViewModel;
                virtualViewModel.LoadData(viewModel.SelectedCustomer.Id);
                virtualViewModel.LoadCertificateLists(viewModel.SelectedCustomer.Id);
                ScannerObject.CEditViewModelCollection.Remove(virtualViewModel);
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }

        private static CheckForDuplicateCustomerResponse CheckForDuplicateCustomer(CheckForDuplicateCustomerRequest request)
        {
            // A null or non-matching service result is replaced by PopulateNullResponse, so
            // callers always get an object and only need to check Success.
            var task = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckForDuplicateCustomer(request)) as CheckForDuplicateCustomerResponse ?? ServiceHelper.PopulateNullResponse<CheckForDuplicateCustomerResponse>();
            return task;
        }

        public void CheckForDuplicateCustomer(CustomerScanViewModel scanViewModel)
        {
            // The state and ID number are copied into this model before the checks, so they are
            // set even when the check is skipped below.
            IdState = scanViewModel.State;
            IdNumber = scanViewModel.IdNumber;
            // Both values are needed for the lookup; if either is null or empty, no service call
            // is made.
            if (string.IsNullOrEmpty(IdNumber) || string.IsNullOrEmpty(IdState))
            {
                return;
            }
            var response = CheckForDuplicateCustomer(new CheckForDuplicateCustomerRequest { IdNumber = IdNumber, IdState = IdState });
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }
            // A successful check with no duplicate ends here silently; a duplicate opens the
            // ListDuplicates view.
            if (!response.IsDuplicate) return;
            GetDuplicateInput(response, scanViewModel);
        }

        public void PopulateScannerImage(CustomerScanViewModel scanViewModel)
        {
            try
            {
                // Assigns the image the scan view model already holds; any exception becomes a
                // warning in the status bar instead of propagating.
                IdImage = scanViewModel.ImageFull;
            }
            catch (Exception ex)
            {
                DispatcherPriority priority = DispatcherPriority.ApplicationIdle;
                StatusMessageHelper.Show("Error converting Scanner Image : " + ex.Message, ApplicationStatus.Warning, priority);
            }
        }

        public void PopulateScannerImage(GetIdentifierInformationResponse response)
        {
            try
            {
                // Prefers the in-memory bitmap and falls back to loading the file path in
                // ImageFull. ImageFullPath is recorded only in the file case. If neither is
                // present, IdImage is left unchanged.
                if (response.ReaderInformation.ImageFullBitmap != null)
                {
                    IdImage = response.ReaderInformation.ImageFullBitmap;
                }
                else if (!string.IsNullOrEmpty(response.ReaderInformation.ImageFull))
                {
                    var stream = GetFileStream(response.ReaderInformation.ImageFull);
                    IdImage = GetImageFromStream(stream);
                    ImageFullPath = response.ReaderInformation.ImageFull;
                }
            }
            catch (Exception ex)
            {
                DispatcherPriority priority = DispatcherPriority.ApplicationIdle;
                StatusMessageHelper.Show("Error loading Scanner Image : " + ex.Message, ApplicationStatus.Warning, priority);
            }
        }

        /// <summary>
        /// Reads the whole file into a MemoryStream sized to the file's length. The stream's
        /// position stays at 0, so a reader starts at the first byte.
        /// </summary>
        public System.IO.MemoryStream GetFileStream(string fileName)
        {
            var fileStream = new System.IO.MemoryStream();
            using (var file = System.IO.File.OpenRead(fileName))
            {
                fileStream.SetLength(file.Length);
                file.Read(fileStream.GetBuffer(), 0, (int)file.Length);
            }
            return fileStream;
        }

        public BitmapImage GetImageFromStream(System.IO.MemoryStream stream)
        {
            // The stream is not closed here, because with the default cache option a BitmapImage
            // may still read it after EndInit.
            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }

        /// <summary>
        /// Copies every scanned field, turning null strings into empty strings, then sets the
        /// image. For edit view models, it also selects matching list entries and the first ID
        /// type.
        /// </summary>
        public void PopulateScannerModel(CustomerScanViewModel scanViewModel)
        {
            try
            {
                FirstName = scanViewModel.FirstName ?? string.Empty;
                MiddleName = scanViewModel.MiddleName ?? string.Empty;
                LastName = scanViewModel.LastName ?? string.Empty;
                Suffix = scanViewModel.NameSuffix ?? string.Empty;
                Address1 = scanViewModel.Address ?? string.Empty;
                IdNumber = scanViewModel.IdNumber ?? string.Empty;
                try
                {
                    // If the conversion throws, or yields DateTime.MinValue as Convert.ToDateTime
                    // does for null, the expiration falls back to DateTime.Now.
                    IdExpires = Convert.ToDateTime(scanViewModel.ExpirationDate);
                    if (IdExpires == DateTime.MinValue)
                    {
                        IdExpires = DateTime.Now;
                    }
                }
                catch (Exception)
                {
                    IdExpires = DateTime.Now;
                }

                County = scanViewModel.County ?? string.Empty;
                City = scanViewModel.City ?? string.Empty;
                // The scanned state fills both the ID's issuing state and the address state.
                IdState = scanViewModel.State ?? string.Empty;
                State = scanViewModel.State ?? string.Empty;
                Zip = scanViewModel.Zip ?? string.Empty;
                Height = scanViewModel.Height ?? string.Empty;
                Weight = scanViewModel.Weight ?? string.Empty;
                HairColor = scanViewModel.HairColor ?? string.Empty;
                EyeColor = scanViewModel.EyeColor ?? string.Empty;
                Sex = scanViewModel.Sex ?? string.Empty;
                try
                {
                    // Same fallback as the expiration date: an unconvertible date or
                    // DateTime.MinValue becomes DateTime.Now.
                    BirthDate = Convert.ToDateTime(scanViewModel.DateOfBirth);
                    if (BirthDate == DateTime.MinValue)
                    {
                        BirthDate = DateTime.Now;
                    }
                }
                catch (Exception)
                {
                    BirthDate = DateTime.Now;
                }
                IdImage = scanViewModel.ImageFull;

                var editModel = this as CustomerEditViewModel;

                // Subclasses other than CustomerEditViewModel stop here, after the plain fields
                // and the image.
                if (editModel == null) return;
                // Matches the scanned hair color against the list's CodeValue, ignoring case, and
                // selects that entry's id. With no match and a non-empty value, the user is asked
                // whether to add it. Yes calls AddNewUdlv, which adds the value and selects it
                // when it returns.
                var h = editModel.HairColorList.FirstOrDefault(hc => string.Equals(hc.CodeValue, scanViewModel.HairColor, StringComparison.OrdinalIgnoreCase));
                if (h != null)
                {
                    editModel.HairColorUdlvId = h.Id;
                }
                else
                {
                    if (!string.IsNullOrEmpty(scanViewModel.HairColor))
                    {
                        // The prompt text is the first TextOptions entry bound to
                        // AddNewHairItemMessage, with "<item>" replaced by the scanned value;
                        // First throws if no such entry exists.
                        MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddNewHairItemMessage).Text.Replace("<item>", scanViewModel.HairColor), "", MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                            r =>
                            {
                                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                {
                                    AddNewUdlv(UserDefinedType.HairColor, new UserDefinedListValueInformation
                                    {
                                        CodeValue = scanViewModel.HairColor
                                    });
                                }
                            }, 15);
                    }
                }

                // Check scanned eye color is in customer edit view model eyecolor list.
                var eye = editModel.EyeColorList.FirstOrDefault(hc => string.Equals(hc.CodeValue, scanViewModel.EyeColor, StringComparison.OrdinalIgnoreCase));
                if (eye != null)
                {
                    editModel.EyeColorUdlvId = eye.Id;
                }
                else
                {
                    // An empty scanned eye color does not prompt; only a non-empty unmatched value
                    // offers to add a new list entry.
                    if (!string.IsNullOrEmpty(scanViewModel.EyeColor))
                    {
                        MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddNewEyeColorItemMessage).Text.Replace("<item>", scanViewModel.EyeColor), "", MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                            r =>
                            {
                                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                {
                                    AddNewUdlv(UserDefinedType.EyeColors, new UserDefinedListValueInformation
                                    {
                                        CodeValue = scanViewModel.EyeColor
                                    });
                                }
                            }, 15);
                    }
                }

                // Same lookup for sex against GenderList: a case-insensitive CodeValue match
                // selects the entry, otherwise a non-empty value prompts to add it.
                var gender = editModel.GenderList.FirstOrDefault(hc => string.Equals(hc.CodeValue, scanViewModel.Sex, StringComparison.OrdinalIgnoreCase));
                if (gender != null)
                {
                    editModel.GenderUdlvId = gender.Id;
                }
                else
                {
                    if (!string.IsNullOrEmpty(scanViewModel.Sex))
                    {
                        MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddNewGenderItemMessage).Text.Replace("<item>", scanViewModel.Sex), "", MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                            r =>
                            {
                                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                {
                                    AddNewUdlv(UserDefinedType.Gender, new UserDefinedListValueInformation
                                    {
                                        CodeValue = scanViewModel.Sex
                                    });
                                }
                            }, 15);
                    }
                }

                // The ID type is always set to the first entry in IdTypeList when the list has
                // one, independent of the scanned data.
                var identification = IdTypeList.FirstOrDefault();
                if (identification != null)
                {
                    IdTypeUdlvId = identification.Id;
                }
            }
            catch (Exception)
            {
                // Any exception in the block above shows a generic notification; properties
                // assigned before the exception keep their new values.
                Controller.Notification("Error converting Scanner properties", "", "", "", null);
            }
        }

        private static AddUserDefinedListValueResponse AddUserDefinedListValue(AddUserDefinedListValueRequest request)
        {
            // Uses the same wrapper as the duplicate check: a null or non-matching result becomes
            // a populated null response.
            var task = new ServiceHelper().Call<IBackOfficeService>(service => service.AddUserDefinedListValue(request)) as AddUserDefinedListValueResponse ?? ServiceHelper.PopulateNullResponse<AddUserDefinedListValueResponse>();
            return task;
        }

        private void AddNewUdlv(UserDefinedType udtype, UserDefinedListValueInformation value)
        {
            // The service call runs through AsyncWorker with this model shown in the Saving
            // status, and the callback receives the response. On success, an edit view model
            // reloads its lists and selects the new value's id by a case-insensitive CodeValue
            // match for the given type. On failure, the error is shown.
            AsyncWorker.Execute(() => AddUserDefinedListValue(new AddUserDefinedListValueRequest
            {
                ListValue = value,
                UserListDefinedType = udtype
            }), response =>
            {
                if (response.Success)
                {
                    var model = this as CustomerEditViewModel;
                    // Only CustomerEditViewModel has the lists to reload, so other subclasses
                    // ignore a successful add.
                    if (model == null) return;
                    model.LoadListForScannerViewModel();
                    // Only eye color, gender and hair color are selected after the add; any other
                    // type just reloads the lists.
                    switch (udtype)
                    {
                        case UserDefinedType.EyeColors:
                            var eye = model.EyeColorList.FirstOrDefault(h => string.Equals(h.CodeValue, value.CodeValue, StringComparison.OrdinalIgnoreCase));
                            if (eye != null)
                            {
                                model.EyeColorUdlvId = eye.Id;
                                break;
                            }
                            break;
                        case UserDefinedType.Gender:
                            var gender = model.GenderList.FirstOrDefault(h => string.Equals(h.CodeValue, value.CodeValue, StringComparison.OrdinalIgnoreCase));
                            if (gender != null)
                            {
                                model.GenderUdlvId = gender.Id;
                                break;
                            }
                            break;
                        case UserDefinedType.HairColor:
                            var hair = model.HairColorList.FirstOrDefault(h => string.Equals(h.CodeValue, value.CodeValue, StringComparison.OrdinalIgnoreCase));
                            if (hair != null)
                            {
                                model.HairColorUdlvId = hair.Id;
                                break;
                            }
                            break;
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Saving);
        }

        private async Task<GetIdentificationFullImageResponse> GetIdentificationFullImage(GetIdentificationFullImageRequest request)
        {
            // Task.Run moves the blocking service call off the calling thread; a null or
            // non-matching result becomes a populated null response.
            return await Task.Run(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFullImage(request)) as GetIdentificationFullImageResponse) ?? ServiceHelper.PopulateNullResponse<GetIdentificationFullImageResponse>();
        }

        /// <summary>
        /// async void, so callers cannot await it or catch its exceptions; IdImage changes after
        /// the service call completes.
        /// </summary>
        public async void LoadIdImage(Guid id)
        {
            var response = await GetIdentificationFullImage(new GetIdentificationFullImageRequest { CustomerId = id });
            if (response.Success)
            {
                // A successful response with no failure text and a non-empty byte array is
                // decoded. Any other successful response shows the NoIdImage placeholder from the
                // application's resources.
                if (string.IsNullOrEmpty(response.FailureInformation) && response.ImageInformation.Image.Length > 0)
                {
                    byte[] imageBytes = response.ImageInformation.Image;
                    IdImage = Helper.GetBitmapImageFromByteArray(imageBytes);
                }
                else
                {
                    IdImage = new BitmapImage(new Uri("pack://application:,,,/Images/NoIdImage.png"));
                }
                NotifyChanged("IdImage");
            }
            else
            {
                // On failure, an error box is shown and IdImage keeps its previous value.
                MessageBoxHelper.ShowError(response.FailureInformation, "Error Loading Id Image");
            }
        }

        public void ClosedEvent(object o, EventArgs e)
        {
            // Removes the registration made in the constructor once the view closes.
            ScannerObject.RemoveViewModel(this);
        }
        #endregion
    }
}
