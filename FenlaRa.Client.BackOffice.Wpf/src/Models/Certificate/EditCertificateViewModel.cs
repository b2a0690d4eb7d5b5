/*
 * Backs the certificate edit screen for one customer. It holds an application record and,
 * optionally, a card record. Lookup lists and the customer load together in one background batch,
 * after which an existing certificate is loaded by number or an empty one is started. Face,
 * signature and thumb images come from Jpegger capture calls and child views, and all three must
 * be present before anything is saved. Print Preview runs a queue of steps that checks and saves
 * each record, renders its report to a file and files it, then offers print choices that unlock
 * the screen.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketPay;
using FenlaRa.Client.BackOffice.Wpf.Models.Update;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    /// <summary>
    /// Application is created in both constructors and replaced by LoadDefaultCertificate.
    /// Certificate, the card, stays null until CreateCertificate or SetLoadData sets it. The Create
    /// action, the print queue, the print prompt and the mailing label all branch on whether
    /// Certificate is null. The capture, upload and PDF paths read SelectedCustomer members
    /// directly, so they need the preliminary load to have set it.
    /// </summary>
    public class EditCertificateViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Fields excluded when copying between the application and the card. Each record keeps its
        /// own Id, creation date, IsApplication flag and print date; only the form data is copied.
        /// </summary>
        private readonly MappingOptions _certMappingOption = new MappingOptions
        {
            ExcludedFields = new List<string> { "Id", "DateCreated", "IsApplication", "LastPrinted" }
        };
        
        /// <summary>
        /// Milliseconds that GetJpeggerFaceImage sleeps between filing a capture and reading it
        /// back. It is set once in InitializeProperties and is not read from the yard option again
        /// afterwards.
        /// </summary>
        private int _jpgImageResponseWaitTime;
        /// <summary>
        /// Face, signature and thumb bytes as returned by the capture services or the certificate
        /// load. Null means not captured yet, and Presave refuses to save while any of the three is
        /// null.
        /// </summary>
        private byte[] _faceImage;
        private byte[] _signImage;
        private byte[] _thumbImage;
        /// <summary>
        /// Seal bytes for the current user, set from the first result of the preliminary load.
        /// Presave does not require it.
        /// </summary>
        private byte[] _userseal;
        /// <summary>
        /// Backing field for FaceImageVisible. It only makes sense together with _liveFeedVisible,
        /// and each of the two visibility setters writes both fields.
        /// </summary>
        private Visibility _faceImageVisible;
        private Visibility _liveFeedVisible;
        /// <summary>
        /// Prefix for the event codes sent with captures. Only the SelectedCertificateType setter
        /// writes it, and only for a type with a number rule. Until then it is null, so
        /// _certDescription + "IMAGE" comes out as just "IMAGE".
        /// </summary>
        private string _certDescription;        
        private CameraModel _selectedCamera;
        private ICollection<CameraModel> _cameraCollection;
        private bool _isCameraViewVisible;
        private PartialView _liveFeedPartialView;
        /// <summary>
        /// Names of CustomerListInformation properties that Presave checks. Each constructor fills
        /// the list once through LoadRequiredProperties.
        /// </summary>
        private List<string> _requiredProperties;
        private bool _cashCardExists;
        /// <summary>
        /// Brush the view binds to for highlighting required fields. It starts white and turns
        /// yellow when Presave finds missing customer data.
        /// </summary>
        private SolidColorBrush _highlightColor = new SolidColorBrush(Colors.White);
        /// <summary>
        /// Gender and ID type choices. LoadComboListData appends to these collections rather than
        /// replacing them, so they hold a single load's values only because each view model loads
        /// them once.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _genderList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _idTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<CertificateTypeListDataViewModel> _certificateTypeCollection = new ObservableCollection<CertificateTypeListDataViewModel>();
        private bool _isMale;
        private bool _isFemale;
        private CertificateTypeListDataViewModel _selectedCertificateType;
        /// <summary>
        /// UnlockScreen on this helper is called when a print choice is made, and on several
        /// signature failure paths.
        /// </summary>
        private LockScreenHelper _lockScreenHelper = new LockScreenHelper();
        /// <summary>
        /// Jpegger GUID and table of the last face capture that passed JpeggerCamera, kept for
        /// Reload Image. Both stay null until such a capture, and ReloadFaceImage refuses to run
        /// while either is null.
        /// </summary>
        private string _imageGuid;
        private string _imageTable;
        /// <summary>
        /// Text shown to the customer by the mobile and USB signature views, passed to them as
        /// their disclaimer parameter.
        /// </summary>
        private string _padDisclaimer = "By signing this document, you are declaring you are the person described on this Application";


        /// <summary>
        /// New-certificate path. The application starts empty and is filled once the lists and
        /// customer load, and from certNumber if one is given.
        /// </summary>
        public EditCertificateViewModel(Guid custId, string certNumber)
        {
            // InitializeProperties runs first and starts the camera feed before Application
            // exists. Its visibility setters skip the caption update because CaptureImageCommand
            // is created only later, by LoadActions.
            InitializeProperties();
            // The new application is bound to the given customer and marked as an application. The
            // card, Certificate, stays null.
            Application = new CertificateDataViewModel(custId) { IsApplication = true };
            LoadRequiredProperties();
            // The lists and the customer arrive in a background callback. When certNumber is
            // empty, that callback replaces this application with a fresh one for the loaded
            // customer.
            LoadPreliminaryLists(custId, certNumber);

            // Actions are registered after the state their availability checks read has been set
            // up.
            LoadActions();

            // The camera feed is stopped whenever the view closes.
            Closed += (sender, args) => { StopLiveFeed(); };
        }

        /// <summary>
        /// Renewal path. The given model is copied into a fresh application. A model that is not an
        /// application also produces a card.
        /// </summary>
        public EditCertificateViewModel(CertificateDataViewModel renewalModel)
        {
            InitializeProperties();
            // This must run before LoadPreliminaryLists. That call passes skipload true, so
            // LoadData does not overwrite the copied application.
            PrepareLoadedApplication(renewalModel);
            LoadRequiredProperties();
            // With skipload true, the callback only re-selects the certificate type that matches
            // the copied CertificateTypeId once the lists have loaded.
            LoadPreliminaryLists(renewalModel.CustomerId, renewalModel.CertificateNumber, true);

            LoadActions();

            Closed += (sender, args) => { StopLiveFeed(); };
        }





        #region Properties

        /// <summary>
        /// The setter also refreshes action availability, because the Reload Image condition reads
        /// whether a face image is held.
        /// </summary>
        public byte[] FaceImage
        {
            get { return _faceImage; }
            set 
            { 
                _faceImage = value;
                NotifyChanged("FaceImage");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Unlike FaceImage, the signature, thumb and seal setters do not refresh action
        /// availability, because no action condition reads them.
        /// </summary>
        public byte[] SignImage
        {
            get { return _signImage; }
            set 
            { 
                _signImage = value;
                NotifyChanged("SignImage");
            }
        }

        public byte[] ThumbImage
        {
            get { return _thumbImage; }
            set 
            { 
                _thumbImage = value;
                NotifyChanged("ThumbImage");
            }
        }

        public byte[] UserSeal
        {
            get { return _userseal; }
            set
            {
                _userseal = value;
                NotifyChanged("UserSeal");
            } 
        }

        /// <summary>
        /// The Display properties return label text from the configurable text options. They have
        /// no backing field and are computed on every read, so NotifyChanged with an empty name
        /// refreshes them along with everything else.
        /// </summary>
        public string ViewTitle
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Certificates); }
        }

        public string CustomerDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Customer); }
        }

        public string UserDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.User); }
        }

        public string OriginationYardDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.OriginationYard); }
        }

        public string CertificateTypeDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.CertificateType); }
        }

        public string CertificateNumberDisplay
        {
            // A configured text T is shown as T followed by " #".
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.CertificateNumber) + " #"; }
        }

        public string DateCreatedDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.DateCreated); }
        }

        public string LastModifiedDateDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.LastModifiedDate); }
        }

        public string LastPrintedDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.LastPrinted); }
        }

        public string ExpirationDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Expiration); }
        }

        public string BatchPrintDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Batch); }
        }

        public string IsRenewalDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.IsRenewal); }
        }

        public string MaleDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Male); }
        }

        public string FemaleDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Female); }
        }

        public string NewDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.New); }
        }

        public string CertificateDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.CertificateNumber); }
        }

        public string AssignedUserDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.AssignedUser); }
        }

        public string FirstNameDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.FirstName); }
        }

        public string MiddleNameDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.MiddleName); }
        }

        public string LastNameDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.LastName); }
        }

        public string AddressDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Address); }
        }

        public string CityDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.City); }
        }

        public string StateDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.State); }
        }

        public string ZipDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Zip); }
        }

        public string CustomerNumberDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.CustomerNumber); }
        }

        public string IdNumberDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.IdNumber) + " #"; }
        }

        public string IdStateDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.IdState); }
        }

        public string IdTypeDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.IdType); }
        }

        public string DateOfBirthDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.DateOfBirth); }
        }

        public string GenderDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Gender); }
        }

        public string PhoneDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Phone); }
        }

        public string ApprovedByDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.ApprovedBy); }
        }

        public string ImagingDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Imaging); }
        }

        public string HighlightFieldsDisplay
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.HighlightFieldsText); }
        }

        public Visibility FaceImageVisible
        {
            get { return _faceImageVisible; }
            set
            {
                _faceImageVisible = value;
                // FaceImageVisible and LiveFeedVisible are kept opposite. Setting either one also
                // sets the other and refreshes the capture button caption.
                _liveFeedVisible = _faceImageVisible == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;

                NotifyChanged("FaceImageVisible");
                NotifyChanged("LiveFeedVisible");
                // The command is null while InitializeProperties runs from the constructors,
                // because LoadActions creates it afterwards.
                if (CaptureImageCommand != null)
                    CaptureImageCommand.Caption = CaptureImageCommandCaption;
                InvalidateAllActions();
            }
        }

        public Visibility LiveFeedVisible
        {
            get { return _liveFeedVisible; }
            set
            {
                _liveFeedVisible = value;
                // Mirror of FaceImageVisible. Collapsed here makes the face image Visible, while
                // Visible or Hidden makes it Collapsed.
                _faceImageVisible = _liveFeedVisible == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
                
                NotifyChanged("LiveFeedVisible");
                NotifyChanged("FaceImageVisible");
                if (CaptureImageCommand != null)
                    CaptureImageCommand.Caption = CaptureImageCommandCaption;
                InvalidateAllActions();
            }
        }

        public string CaptureImageCommandCaption
        {
            get
            {
                // The caption follows the toggle: with the feed showing the button captures,
                // otherwise it returns to the camera.
                return LiveFeedVisible == Visibility.Visible
                    ? Classes.Helper.GetTextOptionsText(TextBindingName.CaptureFaceImage)
                    : Classes.Helper.GetTextOptionsText(TextBindingName.ReturnToCamera);
            }
        }

        public CameraModel SelectedCamera
        {
            get { return _selectedCamera; }
            set
            {
                _selectedCamera = value;
                NotifyChanged("SelectedCamera");
                // Changing the camera restarts the feed. StartLiveFeed always uses the configured
                // face camera name, not the selected camera.
                StartLiveFeed();
            }
        }

        public ICollection<CameraModel> CameraCollection
        {
            get { return _cameraCollection; }
            set
            {
                _cameraCollection = value;
                NotifyChanged("CameraCollection");
            }
        }

        /// <summary>
        ///     Get set for is camera view is opened
        /// </summary>
        public bool IsCameraViewVisible
        {
            get { return _isCameraViewVisible; }
            set
            {
                // The new value is kept even on the early returns below, so the getter already
                // reports it although no change was announced.
                _isCameraViewVisible = value;
                // A camera is chosen only when the view opens, a camera list exists and none is
                // selected yet. It must match the configured face camera by name. If nothing
                // matches, the method returns before raising the change notification.
                if (IsCameraViewVisible &&
                    CameraCollection.Any() &&
                    SelectedCamera == null)
                {
                    if (string.IsNullOrEmpty(ComputerSettings.CustomerFaceImageCamera))
                    {
                        StatusMessageHelper.Show("Customer face image camera not set up!", ApplicationStatus.Warning);
                        return;
                    }

                    // Assigning through the property runs the SelectedCamera setter, which
                    // restarts the feed. A null result runs that setter too, before the check
                    // below catches it.
                    SelectedCamera = CameraCollection.FirstOrDefault(
                        cm => cm.Camera_Name == ComputerSettings.CustomerFaceImageCamera);

                    if (SelectedCamera == null)
                    {
                        StatusMessageHelper.Show("Customer face image camera not found!", ApplicationStatus.Warning);
                        return;
                    }
                }

                NotifyChanged("IsCameraViewVisible");
            }
        }

        public PartialView LiveFeedPartialView
        {
            get { return _liveFeedPartialView; }
            set
            {
                _liveFeedPartialView = value;
                NotifyChanged("LiveFeedPartialView");
            }
        }

        /// <summary>
        /// StartLiveFeed creates this lazily and then reuses it. StopLiveFeed does nothing while it
        /// is null.
        /// </summary>
        public LiveFeedViewModel LiveFeedViewModel { get; set; }

        public SolidColorBrush HighlightColor
        {
            get { return _highlightColor; }
            set 
            {
                _highlightColor = value;
                NotifyChanged("HighlightColor");
            }
        }

        public bool IsCancel { get; set; }

        public bool CashCardExists
        {
            get { return _cashCardExists; }
            set
            {
                _cashCardExists = value;
                InvalidateAllActions();
            }
        }
        
        public ViewAction CaptureThumbCommand { get; set; }

        public ViewAction CaptureSignatureCommand { get; set; }

        public ViewAction CaptureImageCommand { get; set; }

        public ViewAction EditImageCommand { get; set; }

        /// <summary>
        /// The card record. It is null until one is created, and the Create action, PrePdf's card
        /// steps, PrintOptions and PrintMailingLabel each test for it.
        /// </summary>
        public CertificateDataViewModel Certificate { get; set; }

        /// <summary>
        /// The application record. The capture methods read its SelectedCertificateType, Id and
        /// CertificateNumber, so a type must be chosen before capturing.
        /// </summary>
        public CertificateDataViewModel Application { get; set; }
    
        /// <summary>
        /// LoadComboListData fills this from the gender lookup, and SetCustomerInformation searches
        /// it by id to set IsMale or IsFemale.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> GenderList
        {
            get { return _genderList; }
            set { _genderList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> IdTypeList
        {
            get { return _idTypeList; } 
            set { _idTypeList = value; }
        }

        /// <summary>
        /// Rebuilt from the enum on every read, without the Select_a_state entry. The list holds
        /// display strings, not enum values.
        /// </summary>
        public List<string> StateList
        {
            get
            {
                return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>()
                    .Where(itm => itm.Value != (int) AbbreviatedUSTerritoriesandStates.Select_a_state)
                    .Select(items => items.Display).ToList();
            }
        } 

        /// <summary>
        /// Set by the preliminary load. It is null until that callback runs, or if the customer
        /// load fails. CreateCertificate without an id, LoadDefaultCertificate, the capture methods
        /// and SavePdf all read its members directly.
        /// </summary>
        public CustomerListInformation SelectedCustomer { get; set; }
        
        public bool IsMale
        {
            get { return _isMale; }
            set
            {
                _isMale = value;
                // Gender is stored as two opposite flags. Setting one clears the other.
                _isFemale = !value;
                // Both flags are announced, so a bound Female option updates when Male is set.
                NotifyChanged("IsMale");
                NotifyChanged("IsFemale");
            }
        }

        public bool IsFemale
        {
            get { return _isFemale; }
            set
            {
                _isFemale = value;
                _isMale = !value;
                NotifyChanged("IsFemale");
            }
        }

        public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypeCollection
        {
            get { return _certificateTypeCollection; }
            set { _certificateTypeCollection = value; }
        }

        /// <summary>
        /// The type chosen on screen. Setting it also pushes the type into Application and,
        /// depending on the type's number rule, renumbers the application.
        /// </summary>
        public CertificateTypeListDataViewModel SelectedCertificateType
        {
            get { return _selectedCertificateType; }
            set
            {
                _selectedCertificateType = value;
                NotifyChanged("SelectedCertificateType");
                // Without an application or a type there is nothing to number. On a real selection
                // the type is copied into the application before the number rule is applied.
                if (Application == null || _selectedCertificateType == null) return;
                // The capture, PDF and print methods read the application's own type reference.
                // SingleFileCapture reads this property instead.
                Application.SelectedCertificateType = _selectedCertificateType;
                InvalidateAllActions();
                // A type without a default number rule returns here, so neither the number nor the
                // _certDescription prefix below is updated.
                if (!_selectedCertificateType.DefaultNumberType.HasValue) return;
                
                // Example: with Customer_Number and a loaded customer numbered C77, the number
                // becomes C77 and the prefix becomes "Cert #C77 ".
                switch ((CertificateNumberType)_selectedCertificateType.DefaultNumberType.Value)
                {
                    case CertificateNumberType.Auto_Generate:
                        // A loaded certificate keeps its stored number; only one without a number takes the next.
                        if (string.IsNullOrEmpty(Application.CertificateNumber))
                            Application.CertificateNumber = Classes.Helper.GetNextNumber(NextNumberType.Certificate).ToString();
                        break;
                    case CertificateNumberType.Customer_Number:
                        // SelectedCustomer is read here. It is set by the preliminary load, so a
                        // type chosen before that load finishes keeps the previous number.
                        if (SelectedCustomer != null)
                            Application.CertificateNumber = SelectedCustomer.CustomerNumber;
                        break;
                    case CertificateNumberType.Drivers_License:
                        // The ID number is used only when the customer has both an ID type and an
                        // ID number. Otherwise the previous certificate number is kept.
                        if (SelectedCustomer?.IdTypeUdlvId != null && !string.IsNullOrEmpty(SelectedCustomer.IdNumber))
                            Application.CertificateNumber = SelectedCustomer.IdNumber;
                        break;
                }
                // Event-code prefix for images filed later, for example "Cert #1042 IMAGE".
                _certDescription = "Cert #" + Application.CertificateNumber + " ";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets up the state that does not depend on the customer: the capture wait time, the
        /// visibility pair and the camera feed.
        /// </summary>
        private void InitializeProperties()
        {
            // The wait after a capture is never under 1000 ms. A configured 0 or 500 gives 1000,
            // and 2500 stays 2500.
            _jpgImageResponseWaitTime = YardOptions.JpeggerTimeOutCounter.Equals(0)
               ? 1000
               : YardOptions.JpeggerTimeOutCounter < 1000
                   ? 1000
                   : YardOptions.JpeggerTimeOutCounter;           
            // Both setters rewrite the paired visibility, so the second call decides. The screen
            // opens with the face image shown and the live feed hidden.
            LiveFeedVisible = Visibility.Visible;
            FaceImageVisible = Visibility.Collapsed;
            // The feed starts at construction, before any camera view opens, and the Closed
            // handler added in each constructor stops it.
            StartLiveFeed();
        }

        /// <summary>
        /// Creates the feed model on first use and starts it on the configured face camera name.
        /// Later calls reuse the same instance and call Start on it again.
        /// </summary>
        private void StartLiveFeed()
        {
            if (LiveFeedViewModel == null)
            {
                LiveFeedViewModel = new LiveFeedViewModel(false);
            }
            LiveFeedViewModel.Start(ComputerSettings.CustomerFaceImageCamera);
        }

        /// <summary>
        /// Called from the view's Closed event in both constructors. It is a no-op if no feed model
        /// was ever created.
        /// </summary>
        private void StopLiveFeed()
        {
            if (LiveFeedViewModel == null) return;
            LiveFeedViewModel.Stop();
        }

        /// <summary>
        /// Adds the four toolbar actions to Actions and creates the four capture commands. The
        /// capture commands are exposed as properties for the view to bind and are not added to
        /// Actions.
        /// </summary>
        private void LoadActions()
        {
            // Reload is offered only while no face image is held.
            Actions.Add(new ViewAction("Reload Image", false,
                (a, o) => ReloadFaceImage(), (a, o) => FaceImage == null, brushResourceKey: "CODE.Framework-Icon-Sync"));

            // No availability condition is given for Print Preview. PrePdf and its queue do the
            // checking instead.
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.PrintPreview),
                false, (a, o) => PrePdf(), brushResourceKey: "CODE.Framework-Icon-Save"));

            // Create is offered only when no card exists and the type does not generate cards
            // itself. Auto-generating types make their card in PrePdf instead.
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Create),
                false,
                (a, o) =>
                    {
                        // Called without a customer id, so the card takes SelectedCustomer.Id.
                        CreateCertificate();
                    },
                (a, o) => Certificate == null && SelectedCertificateType != null &&
                          !SelectedCertificateType.AutoGenerateCertificate,
                brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                (a, o) => this.Cancel(null), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Each capture command goes through JpeggerCapture, which picks the thumb, signature
            // or face routine.
            CaptureThumbCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.CaptureThumbImage), false,
                (a, o) => JpeggerCapture(JpeggerCaptureType.Thumb));

            CaptureSignatureCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.CaptureSignature), false,
                (a, o) => JpeggerCapture(JpeggerCaptureType.Signature));

            // The caption is read once here. After that, the visibility setters rewrite it
            // whenever the feed is toggled.
            CaptureImageCommand = new ViewAction(CaptureImageCommandCaption, false,
                (a, o) => CaptureImage());

            // Edit Image opens the crop view. EditImage itself returns when no face image is held.
            EditImageCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.EditImage), false,
                (a, o) => EditImage());
        }

        /// <summary>
        /// First press captures and shows the still image. Second press returns to the live feed.
        /// </summary>
        private void CaptureImage()
        {
            if (LiveFeedVisible == Visibility.Visible)
            {
                JpeggerCapture(JpeggerCaptureType.Image);
                // The feed is hidden whether or not the capture worked, so the next press returns
                // to the camera.
                LiveFeedVisible = Visibility.Collapsed;
            }
            else
                LiveFeedVisible = Visibility.Visible;
        }

        /// <summary>
        /// Builds the card from the application's form data. The renewal path passes
        /// renewalModel.CustomerId, while the Create action and PrePdf pass nothing and fall back
        /// to SelectedCustomer.Id.
        /// </summary>
        private void CreateCertificate(Guid? custId = null)
        {
            // With no customer id given, the loaded customer is used, so the customer must already
            // be loaded.
            Certificate = new CertificateDataViewModel(custId ?? SelectedCustomer.Id);
            // The copy reflects Application as it is right now. Edits made later reach the card
            // only when StartPdfForCertificate maps it again.
            Mapper.Map(Application, Certificate, _certMappingOption);
            // Refreshing the actions hides Create, whose condition requires Certificate to be
            // null.
            InvalidateAllActions();
        }

        /// <summary>
        /// Copies a loaded record into a new application and, when the record is a card, into a new
        /// card as well. The excluded fields keep the values the constructor gave the new records.
        /// </summary>
        private void PrepareLoadedApplication(CertificateDataViewModel renewalModel)
        {
            Application = new CertificateDataViewModel(renewalModel.CustomerId) {IsApplication = true};
            Mapper.Map(renewalModel, Application, _certMappingOption);
            // A loaded non-application record is a card, so a matching card is created beside the
            // application.
            if (renewalModel.IsApplication == false)
            {
                // This runs before the preliminary load has set SelectedCustomer, which is why the
                // customer id is passed explicitly.
                CreateCertificate(renewalModel.CustomerId);
            }
        }
        
        /// <summary>
        /// Opens the shared crop view with the current face bytes. The result comes back through
        /// GetCropClosed.
        /// </summary>
        private void EditImage()
        {
            if (FaceImage == null) return;
            
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += GetCropClosed;
            Controller.Action("Shared", "CropImage", new {image = FaceImage}, eventSinks);
        }

        private void GetCropClosed(object sender, ViewResultEventArgs args)
        {
            // A model of another type, a cancelled crop or an empty result leaves FaceImage
            // unchanged.
            var model = args.ViewResult.Model as ImageCropViewModel;
            if (model == null || model.IsCancel) return;
            if (model.CroppedImage == null) return;
            // The cropped bytes are not assigned directly. They go through the upload and capture,
            // and FaceImage is then set from what the capture lookup returns.
            UploadEditedImage(model.CroppedImage);
        }

        /// <summary>
        /// The edited image is filed as if it were a mobile upload. UploadPictures writes the bytes
        /// to the same fixed file name given here, and then the capture service picks that file up.
        /// </summary>
        private void UploadEditedImage(byte[] image)
        {
            var fileId = Guid.NewGuid();
           // Apart from HasFileName and FileName, this matches the capture data built in
           // IdCameraCapture, except that the camera is MobilePicturesCamera.
           var captureData = new JpeggerCameraCaptureInformation
            {
                GuidId = fileId.ToString(),
                ReferenceId = Application.Id,
                HasFileName = true,
                FileName = ComputerSettings.MobilePicturesDirectory + "\\" + ("MobileUpload" + 0) + ".jpg",
                SpecifyJpeggerTable = "cust_pics",
                CameraName = ComputerSettings.MobilePicturesCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                CertificationNumber = Application.CertificateNumber,
                CertificationDate = (DateHelper.Now()).ToString(),
                CertificateDescription = Application.SelectedCertificateType.Description,
                CustomerFirstName = SelectedCustomer.FirstName,
                CustomerLastName = SelectedCustomer.LastName,
                CustomerNumber = SelectedCustomer.CustomerNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = _certDescription + "IMAGE"
            };
            // The event code carries the IMAGE suffix, the same as a camera face capture.
            UploadPictures(captureData, image);
        }

        private void LoadRequiredProperties()
        {
            // CustomerListInformation property names that must be filled before saving. Presave
            // matches them by name through reflection, so renaming a property silently drops it
            // from the check.
            _requiredProperties = new List<string>
                                  {
                                      "CustomerNumber",
                                      "FirstName",
                                      "LastName",
                                      "Address1",
                                      "City",
                                      "State",
                                      "Zip",
                                      "IdNumber",
                                      "IdState",
                                      "IdTypeUdlvId",
                                      "Phone"
                                  };
        }

        /// <summary>
        /// Loads the seal, the gender list, the ID type list, the certificate types and the
        /// customer in one AsyncWorker batch, then applies the results in that order in the
        /// callback. A failed lookup shows a warning and the other results still apply.
        /// </summary>
        private void LoadPreliminaryLists(Guid custId, string certNum, bool skipload = false)
        {
            // All five lookups run together, and their results are applied in one callback. Gender
            // must load before the customer, because SetCustomerInformation looks up the gender
            // list. Types must load before the renewal type is selected.
            AsyncWorker.Execute(
                () => GetUserSeal(new GetUserSealRequest()),
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                {
                    UserDefined = UserDefinedType.Gender
                }),
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                {
                    UserDefined = UserDefinedType.IdType
                }),
                () => GetCertificateTypeList(new GetCertificateTypesRequest()),
                () => GetCustomerListInformation(new GetCustomerListInformationRequest
                {
                    Id = custId
                }),
                (r1, r2, r3, r4, r5) =>
                {
                    if (r1.Success)
                    {
                        // Only a successful response replaces the seal. On failure UserSeal keeps
                        // its previous value.
                        UserSeal = r1.UserSeal;
                    }
                    else
                    {
                        StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Warning);
                    }

                    if (r2.Success)
                    {
                        LoadComboListData(UserDefinedType.Gender, r2);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Warning);
                    }

                    if (r3.Success)
                    {
                        LoadComboListData(UserDefinedType.IdType, r3);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r3.FailureInformation, ApplicationStatus.Warning);
                    }

                    if (r4.Success)
                    {
                        SetCertificateTypeCollection(r4.CertificateTypes);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r4.FailureInformation, ApplicationStatus.Warning);
                    }

                    if (r5.Success)
                    {
                        SetCustomerInformation(r5.Customer);
                    }
                    else
                    {
                        StatusMessageHelper.Show(r5.FailureInformation, ApplicationStatus.Warning);
                    }
                    // A renewal already holds its data, so it only re-selects its type. Other
                    // paths load by number, or start empty.
                    if (!skipload)
                    {
                        LoadData(custId, certNum);
                    }
                    else
                    {
                        // Selecting the type runs its setter, which copies the type into
                        // Application and may renumber the copied application from the customer.
                        SelectedCertificateType = CertificateTypeCollection.FirstOrDefault(
                            type => type.Id == Application.CertificateTypeId);
                        
                    }
                });

            // An empty name raises change notification for every property. At this point the async
            // results have usually not arrived yet.
            NotifyChanged("");
        }

        /// <summary>
        /// Each service wrapper in this class turns a null result, or a result of another type from
        /// the as cast, into the response from ServiceHelper.PopulateNullResponse. That lets
        /// callers test Success without a null check.
        /// </summary>
        private static GetCertificateTypesResponse GetCertificateTypeList(GetCertificateTypesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetCertificateTypes(request))
                    as GetCertificateTypesResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCertificateTypesResponse>();
            }

            return response;
        }

        /// <summary>
        /// Rebuilds the type list from the service result. Example: rows with ids A, B and A and
        /// descriptions Zed, Bee and Aye keep A (Zed) and B (Bee), listed as Bee and then Zed.
        /// </summary>
        private void SetCertificateTypeCollection(IEnumerable<CertificateTypeListInformation> certificateTypeCollection)
        {
            // Clearing first means a second call does not add another copy of each type.
            CertificateTypeCollection.Clear();
            // Duplicate type ids are reduced to the first one, and the list is sorted by
            // description.
            foreach (var certificateType in certificateTypeCollection.GroupBy(itm => itm.Id)
                .Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var type = new CertificateTypeListDataViewModel();
                Mapper.Map(certificateType, type);
                CertificateTypeCollection.Add(type);
            }
        }

        /// <summary>
        /// Reads the current user's seal from the security service rather than the back office
        /// service.
        /// </summary>
        private static GetUserSealResponse GetUserSeal(GetUserSealRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(
                service => service.GetUserSeal(request))
                    as GetUserSealResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserSealResponse>();
            }

            return response;
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(
            GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetUserDefinedListValuesQuickInformation(request))
                    as GetUserDefinedListValuesQuickInformationResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            }

            return response;
        }

        /// <summary>
        /// Appends each returned value to the matching list as an Id and CodeValue pair, and
        /// ignores any other list type. The list is not cleared first, so a second call would add
        /// duplicates.
        /// </summary>
        private void LoadComboListData(UserDefinedType type, GetUserDefinedListValuesQuickInformationResponse response)
        {
            switch (type)
            {
                case UserDefinedType.Gender:
                    foreach (var udlv in response.UserDefinedListValues)
                    {
                        GenderList.Add(new UserDefinedComboListViewModel { Id = udlv.Id, CodeValue = udlv.CodeValue });
                    }
                    break;

                case UserDefinedType.IdType:
                    foreach (var udlv in response.UserDefinedListValues)
                    {
                        IdTypeList.Add(new UserDefinedComboListViewModel { Id = udlv.Id, CodeValue = udlv.CodeValue });
                    }

                    break;
            }
        }

        /// <summary>
        /// Stores the customer and sets the gender flags from its GenderUdlvId. Example: a matching
        /// entry whose CodeValue is Male sets IsMale, Female sets IsFemale, and no matching entry
        /// sets IsMale.
        /// </summary>
        private void SetCustomerInformation(CustomerListInformation customer)
        {
            // The lookup below reads GenderUdlvId through this property, so it must be assigned
            // first.
            SelectedCustomer = customer;
            // An unknown or missing gender defaults to male. Otherwise the first letter of the
            // code decides, so "M…" is male and anything else is female.
            var gender = GenderList.FirstOrDefault(itm => itm.Id == SelectedCustomer.GenderUdlvId);

            if (gender != null)
            {
                // Substring throws on an empty CodeValue.
                if (gender.CodeValue.Substring(0, 1).ToLowerInvariant() == "m")
                {
                    IsMale = true;
                }
                else
                {
                    IsFemale = true;
                }
            }
            else IsMale = true;

            // Raised last, after the gender flags, so bindings to the customer refresh once the
            // flags are in place.
            NotifyChanged("SelectedCustomer");
        }

        private static GetCustomerListInformationResponse GetCustomerListInformation(
            GetCustomerListInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetCustomerListInformation(request))
                    as GetCustomerListInformationResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
            }

            return response;
        }

        /// <summary>
        /// With a number, loads every certificate with that number for the customer, images
        /// included, on a background worker. Without a number, it starts a fresh application.
        /// </summary>
        private void LoadData(Guid custId, string certNum)
        {
            if (!string.IsNullOrEmpty(certNum))
            {
                // GetImages requests the face, signature and thumb bytes that SetLoadData assigns,
                // and the Jpegger database name and images_data table are sent along with the
                // request.
                AsyncWorker.Execute(
                    () => GetCertificatesByNumber(new GetCertificatesByNumberRequest
                                                  {
                                                      Number = certNum,
                                                      CustomerId = custId,
                                                      GetImages = true,
                                                      JpeggerDbInfo = new JpeggerDatabaseInformation
                                                                      {
                                                                          DbName = YardOptions.JpeggerDatabaseName,
                                                                          DbTable = "images_data",
                                                                      }
                                                  }),
                    response =>
                    {
                        if (response.Success)
                        {
                            SetLoadData(response);
                        }
                        else
                        {
                            // A failed lookup leaves the application as the preliminary load
                            // created it.
                            Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            }
            else
            {
                LoadDefaultCertificate();
            }

            // Raised before the background lookup returns, so it refreshes the state as it is at
            // that moment.
            NotifyChanged("");
        }

        /// <summary>
        /// Needs SelectedCustomer, which the preliminary callback sets before it calls LoadData.
        /// </summary>
        private void LoadDefaultCertificate()
        {
            // This replaces the application object, which drops any renewal data copied earlier.
            Application = new CertificateDataViewModel(SelectedCustomer.Id) { IsApplication = true };
        }

        /// <summary>
        /// Applies the certificates found for a number: the newest application goes into
        /// Application, and the newest card goes into a new Certificate.
        /// </summary>
        private void SetLoadData(GetCertificatesByNumberResponse response)
        {
            // Newest first, so the latest application and the latest card are the ones taken.
            var certificates = response.Certificates.OrderByDescending(itm => itm.DateCreated);
            // Example: records A1 (older application), A2 (newer application) and C1 (card) give
            // A2 as the application and C1 as the card.
            var application = certificates.FirstOrDefault(itm => itm.IsApplication);
            var cert = certificates.FirstOrDefault(itm => !itm.IsApplication);

            if (application != null)
            {
                // No mapping option is passed here, unlike the copies between application and
                // card, so the usual exclusions are not applied.
                Mapper.Map(application, Application);
                // Runs the type setter. Its Customer_Number and Drivers_License rules overwrite
                // the loaded number from the customer, while Auto_Generate keeps it because it is
                // not empty.
                SelectedCertificateType = CertificateTypeCollection.FirstOrDefault(
                itm => itm.Id == Application.CertificateTypeId);

                // The record is reassigned to the current user, whoever created it.
                Application.User = Models.User.FenlaRaPrincipal.CurrentUserName;
                Application.UserId = Models.User.FenlaRaPrincipal.CurrentUserId;
            }

            if (cert != null)
            {
                // The card is bound to the loaded customer and flagged as a card before the loaded
                // record is mapped over it.
                Certificate = new CertificateDataViewModel(SelectedCustomer.Id) { IsApplication = false };
                Mapper.Map(cert, Certificate);

                Certificate.User = Models.User.FenlaRaPrincipal.CurrentUserName;
                Certificate.UserId = Models.User.FenlaRaPrincipal.CurrentUserId;
            }

            if (application == null && cert == null)
            {
                Classes.Helpers.MessageBoxHelper.Show("No certificates found with loaded number");
                LoadDefaultCertificate();
            }
            
            // The images are taken from the response even when no certificate matched the number.
            FaceImage = response.FaceImage;
            SignImage = response.SigImage;
            ThumbImage = response.ThumbImage;
            InvalidateAllActions();
        }

        private static GetCertificatesByNumberResponse GetCertificatesByNumber(GetCertificatesByNumberRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetCertificatesByNumber(request))
                    as GetCertificatesByNumberResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCertificatesByNumberResponse>();
            }

            return response;
        }

        private static SaveCertificateResponse SaveCertificate(SaveCertificateRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.SaveCertificate(request))
                    as SaveCertificateResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveCertificateResponse>();
            }

            return response;
        }

        private static SaveCertificateImageResponse SaveCertificateImage(SaveCertificateImageRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.SaveCertificateImage(request))
                    as SaveCertificateImageResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveCertificateImageResponse>();
            }

            return response;
        }

        private static UpdateCustomerListInformationResponse UpdateCustomerListInformation(
            UpdateCustomerListInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.UpdateCustomerListInformation(request))
                    as UpdateCustomerListInformationResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateCustomerListInformationResponse>();
            }

            return response;
        }

        private static UpdateCertificatePrintDateResponse UpdateCertificatePrintDate(
            UpdateCertificatePrintDateRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.UpdateCertificatePrintDate(request))
                    as UpdateCertificatePrintDateResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateCertificatePrintDateResponse>();
            }

            return response;
        }

        /// <summary>
        /// Applies the type's numbering and expiration rules to one record. Presave calls it only
        /// after checking that the customer and type are not null. It returns false when the
        /// ID-number rule cannot be met.
        /// </summary>
        private bool UpdateCertificateTypeSettings(CertificateDataViewModel certificate)
        {
            var selectedCertificateType = certificate.SelectedCertificateType;

            // Numbering rules. The ID-number rule needs an ID type and an ID number. The Cert rule
            // takes a fresh number only while the certificate has none.
            if (selectedCertificateType.DefaultNumberType != null)
            {
                // This rule needs both customer fields and shows a separate message for each one
                // that is missing.
                if (selectedCertificateType.DefaultNumberType == (int)CertificateNumberType.Drivers_License)
                {
                    if (SelectedCustomer.IdTypeUdlvId == null)
                    {
                        Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateInvalidIdType) + "!");
                        return false;
                    }

                    if (string.IsNullOrEmpty(SelectedCustomer.IdNumber))
                    {
                        Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateInvalidId) + "!");
                        return false;
                    }

                    // Unlike the Auto_Generate rule below, this overwrites any existing number on
                    // every save. Example: a customer ID number X123 makes the certificate number
                    // X123.
                    certificate.CertificateNumber = SelectedCustomer.IdNumber;
                }
            }

            if (selectedCertificateType.DefaultNumberType != null)
            {
                // Runs only when the record still has no number, so a reloaded or renewed number
                // is kept.
                if (selectedCertificateType.DefaultNumberType == (int) CertificateNumberType.Auto_Generate && string.IsNullOrEmpty(certificate.CertificateNumber))
                {
                    certificate.CertificateNumber = Classes.Helper.GetNextNumber(
                        NextNumberType.Certificate).ToString();
                }
            }

            // Expiration is set only when it is empty, so an existing date survives a renewal.
            // Example: 2 Weeks from today gives today plus 14 days.
            if (certificate.ExpirationDate == null)
            {
                // An expiration needs both an amount and a unit. If either is missing, the date
                // stays empty.
                if (selectedCertificateType.TimeToExpiration != null)
                {
                    if (selectedCertificateType.ExpirationDateType != null)
                    {
                        // The amount is cast to int before the switch. Example: 3 with Months
                        // gives the current time plus three calendar months.
                        var time = (int) selectedCertificateType.TimeToExpiration;
                        // A unit outside these four cases leaves the date empty.
                        switch ((DateFormatType)selectedCertificateType.ExpirationDateType)
                        {
                            case DateFormatType.Days:
                                certificate.ExpirationDate = DateTime.Now.AddDays(time);
                                break;
                            case DateFormatType.Weeks:
                                certificate.ExpirationDate = DateTime.Now.AddDays(time*7);
                                break;
                            case DateFormatType.Months:
                                certificate.ExpirationDate = DateTime.Now.AddMonths(time);
                                break;
                            case DateFormatType.Years:
                                certificate.ExpirationDate = DateTime.Now.AddYears(time);
                                break;
                        }
                    }
                }
            }
            // True is returned even when the type sets no number and no expiration.
            return true;
        }

        /// <summary>
        /// Checks one record and, if it passes, saves the customer and then the record. Every
        /// failure shows a message and returns false, which the print queue treats as a stop.
        /// </summary>
        private bool Presave(CertificateDataViewModel certificate)
        {
            // Lists the required customer fields that are null or empty strings. With no customer
            // the list is empty, so the null check below shows the invalid customer message.
            var required = typeof (CustomerListInformation).GetProperties().Where(prop => SelectedCustomer != null).
                Select(prop => new
                               {
                                   value = prop.GetValue(SelectedCustomer, null),
                                   name = prop.Name
                               }
                       )
                .ToList().Where(
                    val =>
                    _requiredProperties.Contains(val.name) &&
                    (val.value == null || (val.value is string && string.IsNullOrEmpty((string) val.value)))
                );

            // Example: a customer with an empty Zip and a null Phone gives two entries, so the
            // highlight and the message appear and nothing is saved.
            if (required.Any())
            {
                // Yellow marks the required fields in the view. It is never set back to white
                // here.
                HighlightColor = new SolidColorBrush(Colors.Yellow);
                Classes.Helpers.MessageBoxHelper.Show(
                    Classes.Helper.GetTextOptionsText(TextBindingName.HighlightFieldsText));
                return false;
            }

            var type = certificate.SelectedCertificateType;

            if (SelectedCustomer == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateInvalidCustomer));
                return false;
            }

            if (type == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateTypeInvalid) + "!");
                return false;
            }

            // Numbering runs here, before the number check below, so an Auto_Generate type gets
            // its number in time for that check.
            if (!UpdateCertificateTypeSettings(certificate))
                return false;

            // This is reached by types with no number rule, or with a Customer_Number rule, when
            // the record still has no number.
            if (string.IsNullOrEmpty(certificate.CertificateNumber))
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateInvalidNumber) + "!");
                return false;
            }

            if (certificate.CustomerId == Guid.Empty)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateInvalidCustomer));
                return false;
            }

            if (certificate.CertificateTypeId == Guid.Empty)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateTypeNoId));
                return false;
            }

            // All three images (face, signature and thumb) are required before anything is
            // written.
            if (ThumbImage == null || SignImage == null || FaceImage == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateInvalidImage));
                return false;
            }

            // The customer is updated before the certificate. If the certificate save then fails,
            // the customer changes are already stored.
            var response = UpdateCustomer();

            // A failed customer update stops before the record is saved.
            if (!response.Success)
            {
                Classes.Helpers.MessageBoxHelper.Show(response.FailureInformation);
                return false;
            }

            // The record is saved synchronously, after the customer.
            var response2 = Save(certificate);

            if (!response2.Success)
            {
                Classes.Helpers.MessageBoxHelper.Show(response2.FailureInformation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the on-screen customer into an update object and sends it synchronously on the
        /// calling thread.
        /// </summary>
        private UpdateCustomerListInformationResponse UpdateCustomer()
        {
            var c = new CustomerUpdateListInformation();
            Mapper.Map(SelectedCustomer, c);

            var request = new UpdateCustomerListInformationRequest
                          {
                              Customer = c
                          };

            return UpdateCustomerListInformation(request);
        }

        /// <summary>
        /// Maps the record to its service contract and sends it synchronously. Presave does this
        /// for the application and, in a later queue step, for the card.
        /// </summary>
        private SaveCertificateResponse Save(CertificateDataViewModel certificate)
        {
            var cert = new CertificateInformation();
            Mapper.Map(certificate, cert);

            var request = new SaveCertificateRequest
                          {
                              Certificate = cert
                          };
            return SaveCertificate(request);
        }

        /// <summary>
        /// Files a rendered form image for one record on a background worker. If the record or the
        /// bytes are missing, it returns without calling the service.
        /// </summary>
        private void SaveImage(CertificateDataViewModel certificate, byte[] img)
        {
            if (certificate == null || img == null)
                return;

            // The image is tied to the record's Id, so application and card images are stored
            // separately.
            var image = new CertificateImageInformation
                        {
                            CertificateId = certificate.Id,
                            CertificateImage = img
                        };

            // The image save runs in the background and reports through a status message only. The
            // caller does not wait for it.
            AsyncWorker.Execute(
                () => SaveCertificateImage(new SaveCertificateImageRequest
                                           {
                                               CertificateImage = image
                                           }),
                response =>
                    {
                        // The result is only reported. SaveImage has already returned to its
                        // caller.
                        if (response.Success)
                        {
                            StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
                        }
                        else
                        {
                            Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
        }

        #region Capture

        /// <summary>
        /// Selects which capture routine JpeggerCapture runs.
        /// </summary>
        private enum JpeggerCaptureType
        {
            Thumb,
            Signature,
            Image
        }

        private void JpeggerCapture(JpeggerCaptureType captureType)
        {
            switch (captureType)
            {
                case JpeggerCaptureType.Thumb:
                    ThumbprintCapture();
                    break;

                case JpeggerCaptureType.Signature:
                    SignatureCapture();
                    break;

                case JpeggerCaptureType.Image:
                    IdCameraCapture();
                    break;
            }
        }

        /// <summary>
        /// Captures the face image from the configured face camera and then loads it. A type must
        /// be selected, because its description goes into the capture data.
        /// </summary>
        private void IdCameraCapture()
        {
            if (Application.SelectedCertificateType == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateTypeInvalid));
                return;
            }

            // Each capture gets a new GUID, which identifies the image in Jpegger.
            // GetJpeggerFaceImage later looks the image up by it.
            var fileId = Guid.NewGuid();
            var captureData = new JpeggerCameraCaptureInformation
                         {
                             GuidId = fileId.ToString(),
                             ReferenceId = Application.Id,
                             SpecifyJpeggerTable = "cust_pics",
                             CameraName = ComputerSettings.CustomerFaceImageCamera,
                             IpAddress = YardOptions.JpeggerIpAddress,
                             IpPort = YardOptions.JpeggerIpPort,
                             CertificationNumber = Application.CertificateNumber,
                             CertificationDate = (DateHelper.Now()).ToString(),
                             CertificateDescription = Application.SelectedCertificateType.Description,
                             CustomerFirstName = SelectedCustomer.FirstName,
                             CustomerLastName = SelectedCustomer.LastName,
                             CustomerNumber = SelectedCustomer.CustomerNumber,
                             Location = YardOptions.JpeggerLocationCode,
                             EventCode = _certDescription + "IMAGE"
                         };
            
            // Runs synchronously, including the wait after filing.
            GetJpeggerFaceImage(captureData); 
        }

        /// <summary>
        /// Files the capture, waits, then reads the image back by GUID. A lookup that fails or
        /// returns no bytes falls back to AlternatePictureGrabber.
        /// </summary>
        private void GetJpeggerFaceImage(JpeggerCameraCaptureInformation captureData)
        {
            // A false result stops before the wait, and _imageGuid keeps the value from the
            // previous capture.
            if (!Classes.Jpegger.JpeggerCamera(captureData, false, false))
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CaptureImageFailed));
                return;
            }
            
            // Blocks the UI thread while the capture is filed, for at least 1000 ms (see
            // InitializeProperties).
            Thread.Sleep(_jpgImageResponseWaitTime);
            // The capture is remembered so Reload Image can fetch it again later.
            _imageGuid = captureData.GuidId;
            _imageTable = captureData.SpecifyJpeggerTable;
            
            var jpegerDatabase = new JpeggerDatabaseInformation
                                 {
                                     DbName = YardOptions.JpeggerDatabaseName,
                                     DbTable = captureData.SpecifyJpeggerTable
                                 };

            // The lookup uses the same database and table that the capture was filed to.
            var response = Classes.Jpegger.GetJpeggerReferenceImage(
                new GetJpeggerReferenceImageRequest
                {
                    JpeggerDatabase = jpegerDatabase,
                    JpeggerTableId = captureData.GuidId
                });

            // When the lookup fails or returns no image, the face image is searched by customer
            // and certificate number instead.
            if (!response.Success)
            {
                // Falls back to the older way of getting a certificate image.
                AlternatePictureGrabber();
                return;
            }

            // Only a non-null image replaces FaceImage here.
            if (response.Image != null)
            {
                FaceImage = response.Image;
            }
            else
            {
                // No return follows this call, so the success message below is shown after the
                // fallback runs.
                AlternatePictureGrabber();
            }

            // Success is shown even when the fallback found nothing.
            StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
        }

        /// <summary>
        /// Looks up certificate images by customer number, certificate number and yard, and takes
        /// the blob of the first row as the face image. Rows after the first are ignored.
        /// </summary>
        private void AlternatePictureGrabber()
        {

            try
            {
                var jpeggerController = new JpeggerController();
                var cmd = JpeggerCommands.GetCertificateImagesCommand(
                    SelectedCustomer.CustomerNumber,
                    Application.CertificateNumber, YardOptions.YardId);
                var certificateImages = jpeggerController.Get<CertificateImageDataModel>(cmd);
                var certificateImage = certificateImages.FirstOrDefault();

                // No rows shows this message and leaves FaceImage unchanged.
                if (certificateImage == null)
                {
                    MessageBoxHelper.Show("Error running Jpegger Sql");
                    return;
                }

                var bytes = jpeggerController.GetImage(certificateImage.Blob_Id, true);
                // A null or empty blob leaves FaceImage unchanged without a message.
                if (bytes != null && bytes.Count() > 0)
                {
                    FaceImage = bytes;
                }
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught here. Other exceptions from the controller
                // reach the caller.
                LoggingMediator.Log(e, LogEventType.Exception);
                StatusMessageHelper.Show(e.Message);
            }
        }

        /// <summary>
        /// Reads the last filed face capture again by its saved GUID and table, so an image that
        /// was not ready on the first read can still be fetched.
        /// </summary>
        private void ReloadFaceImage()
        {
            if (_imageGuid == null || _imageTable == null)
            {
                MessageBoxHelper.Show("Invalid jpegger data!");
                return;
            }

            var jpegerDatabase = new JpeggerDatabaseInformation
            {
                DbName = YardOptions.JpeggerDatabaseName,
                DbTable = _imageTable
            };

            var response = Classes.Jpegger.GetJpeggerReferenceImage(
                new GetJpeggerReferenceImageRequest
                {
                    JpeggerDatabase = jpegerDatabase,
                    JpeggerTableId = _imageGuid
                });

            if (!response.Success)
            {
                MessageBoxHelper.Show(response.FailureInformation);
                return;
            }

            // A successful lookup with no bytes keeps FaceImage as it is but still reports
            // success.
            if (response.Image != null)
            {
                FaceImage = response.Image;
            }
            
            StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
        }


        /// <summary>
        /// Writes the bytes as a JPEG file and then runs the normal face capture flow against it.
        /// Any exception, from decoding or saving the file or from the capture, is shown as an
        /// upload failure.
        /// </summary>
        private void UploadPictures(JpeggerCameraCaptureInformation captureInfo, byte[] image)
        {
            try
            {
                // Writes the image to the fixed upload file name that the capture reads. Each
                // upload overwrites the previous one.
                using (var fileImage = System.Drawing.Image.FromStream(new MemoryStream(image)))
                {
                    // This path must match the FileName that UploadEditedImage puts into the
                    // capture data, and both are built from the same expression.
                    var jpgName = ComputerSettings.MobilePicturesDirectory + "\\" + ("MobileUpload" + 0) + ".jpg";
                    fileImage.Save(jpgName, System.Drawing.Imaging.ImageFormat.Jpeg);
                }

                // GetJpeggerFaceImage files the capture once, shows a failed capture and loads the
                // image.
                GetJpeggerFaceImage(captureInfo);
            }
            catch (Exception e)
            {
                MessageBoxHelper.Show("Failed uploading image: " + e.Message);
            }
        }
        
        /// <summary>
        /// Captures the customer's signature from one of three sources chosen by computer settings.
        /// The mobile and USB paths set SignImage when their view closes.
        /// </summary>
        public void SignatureCapture()
        {
            if (Application.SelectedCertificateType == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateTypeInvalid));
                return;
            }

            // A new GUID per capture, as for face and thumb captures.
            var fileId = Guid.NewGuid();
            var captureData = new JpeggerCameraCaptureInformation
                              {
                                  SpecifyJpeggerTable = "cust_pics",
                                  HasFileName = true,
                                  FileName = string.Format("{0}\\sig_without_text.jpg", ComputerSettings.SignaturePath),
                                  ReferenceId = Application.Id,
                                  GuidId = fileId.ToString(),
                                  CameraName = ComputerSettings.SignatureCamera,
                                  IpAddress = YardOptions.JpeggerIpAddress,
                                  IpPort = YardOptions.JpeggerIpPort,
                                  CertificationNumber = Application.CertificateNumber,
                                  CertificationDate = (DateHelper.Now()).ToString(),
                                  CertificateDescription = Application.SelectedCertificateType.Description,
                                  CustomerFirstName = SelectedCustomer.FirstName,
                                  CustomerLastName = SelectedCustomer.LastName,
                                  CustomerNumber = SelectedCustomer.CustomerNumber,
                                  Location = YardOptions.JpeggerLocationCode,
                                  EventCode = _certDescription + "SIGNATURE"
                              };

            // Signature source order: mobile first, then USB, then the network pad.
            if (ComputerSettings.MobileSignatureEnabled)
            {
                // Both the mobile and USB paths need SignatureCamera. If it is empty, the screen
                // is unlocked and the capture stops.
                if (String.IsNullOrEmpty(ComputerSettings.SignatureCamera))
                {
                    Classes.Helpers.MessageBoxHelper.Show("Configuration for Mobile Signature jpegger camera is invalid");
                    _lockScreenHelper.UnlockScreen();
                    return;
                }

                var eventSinks = new ViewResultEventSinks();
                // The mobile result is handled by MobileSignatureClosed.
                eventSinks.ViewClosed += MobileSignatureClosed;
                var parms = new
                            {
                                disclaimer = _padDisclaimer,
                                captureInformation = captureData
                            };
                Controller.Action("ProgramOptions", "MobileSignatureInfo", parms, eventSinks);
            }
            else if (ComputerSettings.UsbSignatureEnabled)
            {

                if (String.IsNullOrEmpty(ComputerSettings.SignatureCamera))
                {
                    Classes.Helpers.MessageBoxHelper.Show("Configuration for USB Signature Jpegger camera is invalid.");
                    _lockScreenHelper.UnlockScreen();
                    return;
                }
                var eventSinks = new ViewResultEventSinks();
                // The USB result is read from a file on disk, not from an image held by the view
                // model.
                eventSinks.ViewClosed += (s, args) =>
                {
                    var model = args.ViewResult.Model as CaptureSignatureFingerprintAndPictureViewModel;
                    // Only a continued USB capture with a pad reads the saved signature file.
                    if (model != null && model.ContinuePressed == true
                        && model.UsbSignatureViewModel != null
                        && model.UsbSignatureViewModel.SignaturePad != null)
                    {
                        var usbPad = model.UsbSignatureViewModel.SignaturePad;
                        // Combines the pad's SavePath with its FilenameWithoutText to find the
                        // file to read.
                        var fileName = Path.Combine(usbPad.SavePath, usbPad.FilenameWithoutText);
                        SignImage = Helper.GetByteArrayFromFile(fileName);
                    }
                };

                var parms = new
                {
                    disclaimer = _padDisclaimer,
                    captureInformation = captureData
                };

                Controller.Action("TicketPay", "CaptureSignature", parms, eventSinks);
            }
            else
            {
                // A missing IP address or a port of 0 blocks the network pad capture.
                if (string.IsNullOrEmpty(ComputerSettings.SignaturePadIpAddress) || ComputerSettings.SignaturePadIpPort == 0)
                {
                    Classes.Helpers.MessageBoxHelper.Show("Configuration for Signature jpegger ip address and port is invalid");
                    _lockScreenHelper.UnlockScreen();
                    return;
                }
               
                if (Classes.Jpegger.SignatureCapture(0, "", -1))
                {
                    StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
                }
                else
                {


                    // On failure the user chooses. Cancel unlocks the screen, and Skip Signature
                    // closes the box with no further action. SignImage is unchanged either way.
                    var actions = new List<IViewAction>
                                 {
                                     new MessageBoxViewAction(
                                         "Cancel",
                                         false,
                                         (a, o) =>
                                             {
                                                _lockScreenHelper.UnlockScreen();
                                             }),
                                     new MessageBoxViewAction(
                                         "Skip Signature",
                                         false,
                                         (a, o) =>
                                             {
                                             })
                                 };

                    Classes.Helpers.MessageBoxHelper.Show(
                        "Signature Capture failed. How would you like to proceed?",
                        "Signature Fail",
                        actions: actions);
                }
            }
        }

        /// <summary>
        /// Handles the mobile signature view's result. A missing model or a failure unlocks the
        /// screen, while success or skip stores the returned image.
        /// </summary>
        private void MobileSignatureClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as MobileSignatureViewModel;
            if (model == null)
            {
                _lockScreenHelper.UnlockScreen();
                return;
            }

            // A skipped mobile signature still stores whatever image the model returns.
            if (model.Success || model.Skip)
            {
                SignImage = model.SignatureImage;
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
            }
            else
            {
                _lockScreenHelper.UnlockScreen();
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.SignatureFail), ApplicationStatus.Warning);
            }
        }
        /// <summary>
        /// Captures the thumbprint through one of two views, chosen by the
        /// FingerprintScannerInterface setting. A type must be selected first.
        /// </summary>
        private void ThumbprintCapture()
        {
            if (Application.SelectedCertificateType == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.CertificateTypeInvalid));
                return;
            }

            var fileId = Guid.NewGuid();
            var captureData = new JpeggerCameraCaptureInformation
                              {
                                  SpecifyJpeggerTable = "cust_pics",
                                  ReferenceId = Application.Id,
                                  GuidId = fileId.ToString(),
                                  CameraName = ComputerSettings.FingerprintScanner,
                                  IpAddress = YardOptions.JpeggerIpAddress,
                                  IpPort = YardOptions.JpeggerIpPort,
                                  CertificationNumber = Application.CertificateNumber,
                                  CertificationDate = (DateHelper.Now()).ToString(),
                                  CertificateDescription = Application.SelectedCertificateType.Description,
                                  CustomerFirstName = SelectedCustomer.FirstName,
                                  CustomerLastName = SelectedCustomer.LastName,
                                  CustomerNumber = SelectedCustomer.CustomerNumber,
                                  Location = YardOptions.JpeggerLocationCode,
                                  EventCode = _certDescription + "FINGERPRINT"
                              };

            // Interface 1 uses the in-app fingerprint view. Any other value uses the web reader,
            // and its result arrives through ThumbprintReaderClosed.
            if (ComputerSettings.FingerprintScannerInterface == 1)
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed += (s, args) =>
                                         {
                                             var model =
                                                 args.ViewResult.Model as CaptureSignatureFingerprintAndPictureViewModel;
                                             if (model != null && model.ContinuePressed)
                                             {
                                                 // Only a view closed with Continue stores the frame.
                                                 // Any other close leaves ThumbImage unchanged.
                                                 ThumbImage = ConvertToByteArray(model.FingerPrintLiveImage);
                                             }
                                         };

                var parms = new
                            {
                                captureInformation = captureData,
                                customerId = SelectedCustomer.Id
                            };
                // The customer id is passed along with the capture data.
                Controller.Action("TicketPay", "CaptureFingerprint", parms, eventSinks);
            }
            else
            {
                var eventSinks = new ViewResultEventSinks();
                eventSinks.ViewClosed += ThumbprintReaderClosed;
                // The Result of Controller.Action is read straight away, so the status handler can
                // be attached and Load called right after the view opens.
                var result = Controller.Action("ProgramOptions", "FingerprintWebCallSkip", 
                    new
                    {
                        captureInformation = captureData, 
                        customerId = SelectedCustomer.Id
                    }, eventSinks).Result as ViewResult;
 
                if (result != null && result.Model != null)
                {
                    var viewModel = result.Model as FingerprintWebViewModel;
                    if (viewModel != null)
                    {
                        // Subscribe to the status event.
                        viewModel.StatusEventHandler += ((s, a) => StatusMessageHelper.Show(a.Status, ApplicationStatus.Warning));
                        // Load runs after the handler is attached, so status raised during loading
                        // is shown.
                        viewModel.Load();
                    }
                }
            }
        }


        /// <summary>
        /// Encodes the live fingerprint frame as JPEG bytes so it matches the other stored images.
        /// </summary>
        private byte[] ConvertToByteArray(System.Windows.Media.Imaging.BitmapSource bitmap)
        {
            byte[] bytearray;
            var encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));

            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                bytearray = stream.ToArray();
            }

            return bytearray;
        }

        /// <summary>
        /// Public handler for a fingerprint window close whose sender is the web view model. It
        /// applies the same result check as ThumbprintReaderClosed.
        /// </summary>
        public void FingerprintWindowClosed(object sender, EventArgs e)
        {
            var model = sender as FingerprintWebViewModel;
            FingerprintReaderClosedVerify(model);
        }

        private void ThumbprintReaderClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as FingerprintWebViewModel;
            FingerprintReaderClosedVerify(model);
        }

        /// <summary>
        /// Shows the failure text, or stores the thumb bytes and reports success. A null model does
        /// nothing.
        /// </summary>
        private void FingerprintReaderClosedVerify(FingerprintWebViewModel viewModel)
        {
            if (viewModel == null) return;
            if (!viewModel.Success)
            {
                Classes.Helpers.MessageBoxHelper.Show(viewModel.FailureInformation);
                return;
            }
            ThumbImage = viewModel.ThumbImage;
            StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
        }

        #endregion

        #region Pdf

        /// <summary>
        /// Steps of the print pipeline. Each step calls Next to continue. A failing step clears the
        /// queue, so the print options never appear.
        /// </summary>
        public ConcurrentQueue<Action> _actions { get; private set; }

        /// <summary>
        /// Replaces any previous queue, so starting PrePdf again drops any steps left over from an
        /// earlier run.
        /// </summary>
        public void BuildQueue(IEnumerable<Action> actionsToExecute)
        {
            _actions = new ConcurrentQueue<Action>();
            foreach (var action in actionsToExecute)
            {
                _actions.Enqueue(action);
            }
        }

        public void Run()
        {
            Next();
        }

        /// <summary>
        /// Each step calls Next itself, and only on success. Example with a card: when all six
        /// steps succeed they run in nested calls, and when the sixth calls Next the empty queue
        /// brings up PrintOptions. A step that returns without calling Next leaves the remaining
        /// steps unrun.
        /// </summary>
        private void Next()
        {
            Action action;
            if (_actions.TryDequeue(out action))
            {
                // The step runs inside this call, so the whole pipeline nests on one call stack.
                action();
            }
            else
            {
                // An empty queue means every step succeeded, so the print choices are offered.
                Complete(PrintOptions);
            }
        }

        private void Complete(Action completeAction)
        {
            if (completeAction != null)
            {
                completeAction();
            }
        }

        /// <summary>
        /// With a handler, it runs that handler. With null, which is what every caller here passes,
        /// it empties the queue.
        /// </summary>
        private void Failure(Action failureAction)
        {
            if (failureAction != null)
            {
                failureAction();
            }
            else
            {
                _actions = new ConcurrentQueue<Action>();
            }
        }
        
        /// <summary>
        /// Entry point for Print Preview. Builds the queue for the application and, if a card
        /// exists, for the card, then runs it.
        /// </summary>
        private void PrePdf()
        {
            // Types that generate their own card get one here, before the queue is built.
            if(Certificate == null
                && Application.SelectedCertificateType != null
                && Application.SelectedCertificateType.AutoGenerateCertificate)
            {
                // After this call Certificate is not null, so the card steps below are queued as
                // well.
                CreateCertificate();
            }

            // Order matters: check, then save, then file the report image. The card steps are
            // queued only when a card exists.
            var actions = new List<Action>()
                          {
                              StartPdfForApplication,
                              PresaveForApplication,
                              () => CallPdfForApplication(),
                          };

            if (Certificate != null)
            {
                actions.Add(StartPdfForCertificate);
                actions.Add(PresaveForCertificate);
                actions.Add(CallPdfForCertificate);
            }

            BuildQueue(actions);

            Run();
        }

        /// <summary>
        /// The Start and Presave steps share one shape: a failed check calls Failure and ends the
        /// run, and a passed check calls Next.
        /// </summary>
        private void StartPdfForApplication()
        {
            if (!PrePdfImplementation(Application))
            {
                Failure(null);
            }
            else
            {
                Next();
            }
        }

        private void StartPdfForCertificate()
        {
            // The card is refreshed from the latest application data before it is checked and
            // saved.
            Mapper.Map(Application, Certificate, _certMappingOption);
            if (!PrePdfImplementation(Certificate))
            {
                Failure(null);
            }
            else
            {
                Next();
            }
        }

        private void PresaveForApplication()
        {
            if (!Presave(Application))
            {
                Failure(null);
            }
            else
            {
                Next();
            }
        }

        private void PresaveForCertificate()
        {
            if (!Presave(Certificate))
            {
                Failure(null);
            }
            else
            {
                Next();
            }
        }

       
        /// <summary>
        /// Checks that the record has a type with an application type and that a form directory is
        /// configured. Only the missing directory shows a message; the other two checks return
        /// false without one.
        /// </summary>
        private bool PrePdfImplementation(CertificateDataViewModel certificate)
        {
            if (certificate.SelectedCertificateType == null)
                return false;

            if (certificate.SelectedCertificateType.ApplicationType == null)
                return false;
                       
            if (string.IsNullOrEmpty(ComputerSettings.FormPdfDirectory))
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.FormPdfDirectory));
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Generates an application form file from the internal report
        /// </summary>
        private void CallPdfForApplication()
        {
            // Chooses the report by application type. Only Texas_Compliance maps to a report,
            // TexasDPSApplication. Any other type leaves reportViewer null and shows the
            // missing-report message.
            var certificate = Application;
            // Here a missing type stops the queue silently, with no Next and no message.
            if (certificate == null || certificate.SelectedCertificateType == null ||
                certificate.SelectedCertificateType.ApplicationType == null )      
            {
                return;
            }

            ReportQuickInformation reportViewer = null;
            switch ((CertificateApplicationType) certificate.SelectedCertificateType.ApplicationType)
            {
                case CertificateApplicationType.Texas_Compliance:
                    var report = Classes.Helper.LoadInternalReport("TexasDPSApplication");
                    // A report with an empty ReportId counts as missing.
                    if (report != null && !report.ReportId.Equals(Guid.Empty))
                    {
                        reportViewer = report;
                    }
                    break;
            }


            if (reportViewer == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ReportGenericMissing));
                return;
            }

            // The report is filtered by the application's Id and is given the Jpegger database
            // name.
            var parameters = new List<ReportParameterViewModel>
                             {
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "CertificateId",
                                     GuidValue = certificate.Id,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.GuidValue
                                 },
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "JpeggerDatabase",
                                     TextValue = YardOptions.JpeggerDatabaseName,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.TextValue
                                 }
                             };
            // Next does not depend on the outcome that the save later reports to PostSaveToPdf.
            SavePdf(reportViewer, parameters);
            Next();
        }

        /// <summary>
        ///     Generates a card form file from the internal report
        /// </summary>
        private void CallPdfForCertificate()
        {
            // Works like CallPdfForApplication but for the card, using the CashTransactionCard
            // report with isCard set to true.
            var certificate = Certificate;
            if (certificate == null || certificate.SelectedCertificateType == null ||
                certificate.SelectedCertificateType.ApplicationType == null)
            {
                return;
            }

            ReportQuickInformation reportViewer = null;
            switch ((CertificateApplicationType)certificate.SelectedCertificateType.ApplicationType)
            {
                case CertificateApplicationType.Texas_Compliance:
                    var report = Classes.Helper.LoadInternalReport("CashTransactionCard");
                    if (report != null && !report.ReportId.Equals(Guid.Empty))
                    {
                        reportViewer = report;
                    }
                    break;
            }

            if (reportViewer == null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ReportGenericMissing));
                return;
            }

            var parameters = new List<ReportParameterViewModel>
                             {
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "CertificateId",
                                     GuidValue = certificate.Id,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.GuidValue
                                 },
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "JpeggerDatabase",
                                     TextValue = YardOptions.JpeggerDatabaseName,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.TextValue
                                 }
                             };
            // isCard true makes the filed image reference the card's Id and later stamps the
            // card's print date.
            SavePdf(reportViewer, parameters, true);
            Next();
        }

        /// <summary>
        /// Saves a file version of the selected certificate
        /// </summary>
        /// <param name="reportInfo"> Report the user would like to save </param>
        /// <param name="parameters"> Report parameters </param>
        /// <param name="isCard"> Whether the card rather than the application is saved </param>
        private void SavePdf(ReportQuickInformation reportInfo, List<ReportParameterViewModel> parameters, bool isCard = false)
        {
            // GUID for the filed form image in Jpegger, separate from the certificate's Id.
            var newFileGuid = Guid.NewGuid().ToString();
            // The name is made of the report name, the application's number and a timestamp.
            // Example: report R with number 1042 gives R_1042_, then the yyyyMMdd_hhmmss time and
            // .tif. The card also uses the application's number.
            var fileName =
                string.Format("{0}_{1}_{2}.tif", reportInfo.Name, Application.CertificateNumber,
                              (DateTime.Now).ToString("yyyyMMdd_hhmmss"));

            // Renders the report into FormPdfDirectory and hands the JpegInfo built below to
            // PostSaveToPdf.
            Classes.ReportHelper.SaveReportAsJpgWithCallBack(
                new SaveReportAsPdfRequest<JpegInfo>
                {
                    ReportId = reportInfo.ReportId,
                    FileName = fileName,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = Application.CertificateNumber,
                    OnComplete = (PostSaveToPdf),
                    OnCompleteParameter = new JpegInfo
                    {
                        Info = new JpeggerInformation
                        {
                            Table = "cust_certs",
                            Camera_Name = ComputerSettings.CameraPdf,
                            Cust_Name = SelectedCustomer.FirstName + " " + SelectedCustomer.LastName,
                            Location = YardOptions.JpeggerLocationCode,
                            Event_Code = "CERTIFICATE",
                            Cert_Nbr = Application.CertificateNumber,
                            File_Name = Path.Combine(ComputerSettings.FormPdfDirectory, fileName),
                        },
                        CaptureData = new JpeggerCameraCaptureInformation
                                          {
                                              CameraName = ComputerSettings.CameraPdf,
                                              HasFileName = true,
                                              GuidId = newFileGuid,
                                              ReferenceId = (isCard ? Certificate.Id : Application.Id),
                                              IpAddress = YardOptions.JpeggerIpAddress,
                                              IpPort = YardOptions.JpeggerIpPort,
                                              CustomerNumber = SelectedCustomer.CustomerNumber,
                                              Location = YardOptions.JpeggerLocationCode,
                                              EventCode = _certDescription + "_PDF",
                                              SpecifyJpeggerTable = "cust_certs",
                                              CustomerFirstName = SelectedCustomer.FirstName,
                                              CustomerLastName = SelectedCustomer.LastName,
                                              CertificationNumber = Application.CertificateNumber,
                                              CertificationDate = Application.DateCreated.ToString(),
                                              SingleFileDelete = false
                                          },
                        IsCard = isCard,
                        Callback = UpdatePrintDate
                    },
                });
        }

        /// <summary>
        /// Runs after the report file is saved. It stores the file bytes against the record, then
        /// files the same file into cust_certs if the selected type asks for it.
        /// </summary>
        public void PostSaveToPdf(JpegInfo jpgInfo)
        {
            SaveCertificateImage(jpgInfo);
            SingleFileCapture(jpgInfo);
        }

        /// <summary>
        ///     SingleFileCapture to mimic capturing an image with a camera or scanner
        /// </summary>
        public void SingleFileCapture(JpegInfo jpgInfo)
        {
            // Filing to cust_certs follows the type currently selected on screen.
            if (SelectedCertificateType.SaveToCustCerts)
            {
                // Points the capture at the rendered file, so the scan files that file.
                jpgInfo.CaptureData.FileName = jpgInfo.Info.File_Name;
                SaveScanToCustCerts(jpgInfo.CaptureData);
            }
        }

        /// <summary>
        /// A failed scan only shows a warning, and nothing after it depends on the result.
        /// </summary>
        private void SaveScanToCustCerts(JpeggerCameraCaptureInformation captureData)
        {
            if (!Classes.Jpegger.JpeggerCameraScan(captureData))
            {
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ScanNotFound),
                                         ApplicationStatus.Warning);
                return;
            }
        }

        /// <summary>
        ///     Saves the certificate image to the database
        /// </summary>
        /// <param name="jpgInfo"> Jpegger capture info used to download and save the certificate image </param>
        private void SaveCertificateImage(JpegInfo jpgInfo)
        {
            // Reads the rendered file from the path in Info.File_Name. The bytes are null if it
            // cannot be read.
            var img = GetCertificateImage(jpgInfo.Info.File_Name);
            SaveImage(jpgInfo.IsCard ? Certificate : Application, img);
        }

        /// <summary>
        ///     Grabs certificate image for saving in the database
        /// </summary>
        /// <param name="fileName"> Local downloaded image </param>
        private byte[] GetCertificateImage(string fileName)
        {
            try
            {
                // An unreadable file returns null, and SaveImage then skips it.
                return Helper.GetByteArrayFromFile(fileName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Stamps the last printed time on the card or the application, both locally and through
        /// the service. A service failure shows an error but keeps the local stamp.
        /// </summary>
        private void UpdatePrintDate(bool isCard)
        {
            if (isCard)
            {
                Certificate.LastPrinted = DateHelper.Now();
            }
            else
            {
                Application.LastPrinted = DateHelper.Now();
            }

            // The service gets the current time, and the local model gets DateHelper's time.
            var result = UpdateCertificatePrintDate(new UpdateCertificatePrintDateRequest
                                                    {
                                                        CertificateIds =
                                                            new List<Guid>
                                                            {
                                                                (isCard ? Certificate.Id : Application.Id)
                                                            },
                                                        DatePrinted = DateTime.Now
                                                    });

            if (!result.Success)
            {
                Classes.Helpers.MessageBoxHelper.ShowError(result.FailureInformation);
                return;
            }
            StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Success));
        }

        #endregion

        #region Print

        /// <summary>
        /// Shown when the print queue empties. Each choice ends by unlocking the screen.
        /// </summary>
        private void PrintOptions()
        {
            // In order, the entries are Application, Card, Both, Mailing Label and Don't Print.
            var actions = new List<IViewAction>
                          {
                              new MessageBoxViewAction(
                                  Classes.Helper.GetTextOptionsText(TextBindingName.Application),
                                  false,
                                  (a, o) =>
                                      {
                                          PrintApp();
                                          _lockScreenHelper.UnlockScreen();
                                      }),
                              new MessageBoxViewAction(
                                  Classes.Helper.GetTextOptionsText(TextBindingName.Card),
                                  false,
                                  (a, o) =>
                                      {
                                          PrintCard();
                                          _lockScreenHelper.UnlockScreen();
                                      }),
                              new MessageBoxViewAction(
                                  Classes.Helper.GetTextOptionsText(TextBindingName.Both),
                                  false,
                                  (a, o) =>
                                      {
                                          // Both previews the application first and then the card,
                                          // and each stamps its own print date.
                                          PrintApp();
                                          PrintCard();
                                          _lockScreenHelper.UnlockScreen();
                                      }),
                                  new MessageBoxViewAction(
                                  Classes.Helper.GetTextOptionsText(TextBindingName.MailingLabel),
                                  false,
                                  (a, o) =>
                                  {
                                      PrintMailingLabel();
                                      _lockScreenHelper.UnlockScreen();
                                  }),
                                  new MessageBoxViewAction(
                                  Classes.Helper.GetTextOptionsText(TextBindingName.DontPrint),
                                  false,
                                  (a, o) =>
                                      {
                                          _lockScreenHelper.UnlockScreen();
                                      })
                          };
            if (Certificate != null)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Print) + ":",
                Classes.Helper.GetTextOptionsText(TextBindingName.PrintOptions), actions: actions,
                    icon: MessageBoxImages.Question);
            }
            else
            {
                // With no card, only Application and Mailing Label are offered. The indexes depend
                // on the order of the list above.
                var trimmedActions = new List<IViewAction>{actions[0], actions[3]};
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.Print) + ":",
                  Classes.Helper.GetTextOptionsText(TextBindingName.PrintOptions), actions: trimmedActions,
                  icon: MessageBoxImages.Question);
            }

        }


        /// <summary>
        /// Prints application form for the certificate
        /// </summary>
        private void PrintApp()
        {
            // A type without an application type returns without a message.
            if (!Application.SelectedCertificateType.ApplicationType.HasValue)
                return;

            var reportGuid = Guid.Empty;
            switch ((CertificateApplicationType)Application.SelectedCertificateType.ApplicationType)
            {
                case CertificateApplicationType.Texas_Compliance:
                    var report = Classes.Helper.LoadInternalReport("TexasDPSApplication");
                    if (report != null && !report.ReportId.Equals(Guid.Empty))
                    {
                        reportGuid = report.ReportId;
                    }
                    break;
            }


            if (reportGuid.Equals(Guid.Empty))
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ReportGenericMissing));
                return;
            }

            var parameters = new List<ReportParameterViewModel>
                             {
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "CertificateId",
                                     GuidValue = Application.Id,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.GuidValue
                                 },
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "JpeggerDatabase",
                                     TextValue = YardOptions.JpeggerDatabaseName,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.TextValue
                                 }
                             };
            // Opens the report preview popup for the application's Id. The print date is stamped
            // once that call returns.
            Classes.Helper.PreviewReportByIdPopUp(reportGuid, parameters);

            UpdatePrintDate(false);
        }

        /// <summary>
        /// Prints card for the certificate
        /// </summary>
        private void PrintCard()
        {
            // Returns without a message when there is no card or its type has no application type.
            if (Certificate == null || Certificate.SelectedCertificateType == null
                || !Certificate.SelectedCertificateType.ApplicationType.HasValue)
                return;
            var reportGuid = Guid.Empty;
            switch ((CertificateApplicationType)Certificate.SelectedCertificateType.ApplicationType)
            {
                case CertificateApplicationType.Texas_Compliance:
                    var report = Classes.Helper.LoadInternalReport("CashTransactionCard");
                    if (report != null && !report.ReportId.Equals(Guid.Empty))
                    {
                        reportGuid = report.ReportId;
                    }
                    break;
            }


            if (reportGuid.Equals(Guid.Empty))
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ReportGenericMissing));
                return;
            }

            var parameters = new List<ReportParameterViewModel>
                             {
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "CertificateId",
                                     GuidValue = Certificate.Id,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.GuidValue
                                 },
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "JpeggerDatabase",
                                     TextValue = YardOptions.JpeggerDatabaseName,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.TextValue
                                 }
                             };
            Classes.Helper.PreviewReportByIdPopUp(reportGuid, parameters);
            UpdatePrintDate(true);
        }

        /// <summary>
        /// Prints Mailing Label
        /// </summary>
        private void PrintMailingLabel()
        {
            // Prints the configured mailing label template for one customer. Unlike the
            // application and card, it stamps no print date.
            var reportGuid = ComputerSettings.MailingLabelRepordId;
            // A missing template id stops here. The Guid cast below relies on this check.
            if (reportGuid == null)
            {
                MessageBoxHelper.Show("No mailing form template configured");
                return;
            }
            var printerName = ComputerSettings.MailingLabelPrinter;
            // Both null and empty printer names are rejected.
            if (printerName == null || string.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show("Printer configuration for form is invalid");
                return;
            }
            var customers = new ObservableCollection<ReportParameterOptionViewModel>()
                        {
                            new ReportParameterOptionViewModel
                            {
                                // The label goes to the card's customer when there is a card,
                                // otherwise to the application's customer.
                                GuidValue = (Certificate == null) ? Application.CustomerId : Certificate.CustomerId
                            }
                        };
            var parameters = new List<ReportParameterViewModel>
                             {
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "Customers",
                                     AvailableOptions = customers,
                                     IsFilter = true,

                                     ParameterType = ReportParameterControlTypes.MultiSelectIdBox,
                                 },
                                 new ReportParameterViewModel
                                 {
                                     ParameterName = "Printer",
                                     TextValue = printerName,
                                     Text1 = "mailingLabel",
                                     ParameterType = ReportParameterControlTypes.TextValue
                                 }
                             };
            Classes.Helper.PrintReportById((Guid)reportGuid, parameters, true);
        }

        #endregion

        #endregion
    }
}
