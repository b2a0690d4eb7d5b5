/*
 * Holds one yard's general option settings for a WPF back-office editor and raises a change
 * notification from its property setters so bound controls refresh. The void-reason checkbox flags
 * mirror a character array indexed by the integer value of VoidType, where '1' marks a type as
 * enforced. SetForceVoidCheckBoxes copies that array back into the flags once it has been loaded.
 * Turning InventoryUpdate on asks the back-office service, off the calling flow, for the yard's
 * latest inventory month and fills the month and year from the reply; turning it off clears them.
 * Each image byte array backs a bitmap property that falls back to a bundled image when no bytes
 * are set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
  /// <summary>
  /// Inherits NotifyChanged from ViewModelLite. Most setters return early when the new value equals
  /// the stored one, so no notification fires for a repeated assignment; the four Use... image and
  /// logo toggles near the end do not make this check.
  /// </summary>
  public class GeneralOptionsDataViewModel : ViewModelLite
  {
    /// <summary>
    /// Read only in the constructor to copy YardId, so a non-null parent is required.
    /// </summary>
    private readonly YardAddViewModel _parent;
    /// <summary>
    /// Month and year as returned by the service when InventoryUpdate is switched on. Unlike
    /// CurrentInventoryMonth and CurrentInventoryYear, user edits never touch them and they raise
    /// no notifications. AllowInventoryDateChange reads them.
    /// </summary>
    public string LoadedCurrentInventoryMonth;
    public string LoadedCurrentInventoryYear;
    private bool _allowDecimal;
    private bool _computeLoyaltyRewards;
    private Guid _currencyId;
    private string _currentInventoryMonth;
    private string _currentInventoryYear;
    private DefaultScaleWeight _defaultScaleWeight;
    private List<Guid> _defaultYards;
    private bool _forceBookingVoidReasons;
    private bool _forceContainerVoidReasons;
    private bool _forceContractVoidReasons;
    private bool _forceInvoiceVoidReasons;
    private bool _forcePackVoidReasons;
    private bool _forcePurchaseOrderVoidReasons;
    private bool _forceShipmentVoidReasons;
    private bool _forceTicketVoidReasons;
    private bool _forceTransferVoidReasons;
    private bool _forceTripVoidReasons;
    /// <summary>
    /// One character per VoidType name. The constructor leaves every element as '\0', and that
    /// reads as not enforced because only '1' counts as enforced.
    /// </summary>
    private char[] _forceVoidReasonsArray;
    private bool _forceWorkOrderVoidReasons;
    private string _generalLedgerPath;
    private Guid _id;
    private bool _inventoryFirstInFirstOut;
    private bool _inventoryUpdate;
    private string _jpeggerDatabaseName;
    private string _jpeggerExternalIpAddress;
    private int _jpeggerExternalIpPort;
    private string _jpeggerFetchLocation;
    private string _jpeggerInternalIpAddress;
    private int _jpeggerInternalIpPort;
    private string _jpeggerLicenseImagesPath;
    private string _jpeggerLocationCode;
    private bool _jpeggerSaveIdImageOnTicketClose;
    private string _jpeggerThumbnailImagesPath;
    private int _jpeggerTimeOutCounter;
    private bool _jpeggerUseFetch;
    private bool _jpeggerUseLocationCode;
    private Guid _languageId;
    private DateTime _lastModifiedDate;
    private byte[] _logoImage;
    private byte[] _buyBackgroundImage;
    private byte[] _standardImageForPayTicketImage;
    private byte[] _logoImageForSignaturePad;
    private int? _loyaltyTier;
    private bool _mobileSignatureAtClose;
    private bool _mobileSignatureAtPay;
    private string _mobileSignatureCamera;
    private bool _mobileSignatureEnabled;
    private string _mobileSignaturePath;
    private bool _ntepEnforce;
    private bool _roundLoyaltyRewards;
    private string _rulesEngineFileName;
    private string _timeZoneId;
    /// <summary>
    /// Not set by the constructor, so it stays null until a caller assigns it.
    /// </summary>
    private ObservableCollection<TimeZoneInformation> _timeZoneList;
    private bool _useDefaultYards;
    private bool _useExternalJpeggerViewer;
    private bool _useLogoOnReports;
    private bool _useBuyBackgroundImage;
    private bool _useStandardImageForPayTicket;
    private bool _useLogoOnSignaturePad;
    private Guid _yardId;

    /// <summary>
    /// Assignment order matters here. YardId must come from the parent before anything can query
    /// the service. InventoryUpdate is assigned false while its field is already false, so its
    /// setter exits at once and no service call starts during construction.
    /// </summary>
    public GeneralOptionsDataViewModel(YardAddViewModel parent)
    {
      _parent = parent;

      // Every new options record gets its own identifier; a caller that loads an existing record
      // overwrites it through the Id setter.
      Id = Guid.NewGuid();

      YardId = _parent.YardId;

      LoyaltyTier = null;
      UseLogoOnReports = false;
      NtepEnforce = false;
      // The backing field already defaults to false, so the equality guard returns before the
      // branch that clears the month and year or calls the service.
      InventoryUpdate = false;
      AllowDecimal = false;
      ComputeLoyaltyRewards = false;
      LogoImage = null;
      LastModifiedDate = DateTime.Now;
      JpeggerDatabaseName = "Jpegger";
      JpeggerInternalIpAddress = string.Empty;
      JpeggerInternalIpPort = 0;
      JpeggerExternalIpAddress = string.Empty;
      JpeggerExternalIpPort = 0;
      UseExternalJpeggerViewer = false;
      JpeggerUseLocationCode = false;
      JpeggerLocationCode = string.Empty;
      JpeggerSaveIdImageOnTicketClose = false;
      JpeggerThumbnailImagesPath = string.Empty;
      JpeggerLicenseImagesPath = string.Empty;
      JpeggerTimeOutCounter = 0;
      JpeggerUseFetch = false;
      JpeggerFetchLocation = string.Empty;
      CurrencyId = Guid.Empty;
      // The field starts null, so the setter runs. InventoryUpdate is still false at this point,
      // so the empty string is stored as is instead of being replaced by the current month name.
      CurrentInventoryMonth = string.Empty;
      CurrentInventoryYear = string.Empty;
      InventoryFirstInFirstOut = false;
      DefaultScaleWeight = DefaultScaleWeight.LB;
      RoundLoyaltyRewards = false;
      // The array length equals the number of VoidType names. A flag setter writes only when the
      // enum's integer value is below this length; larger values are skipped.
      ForceVoidReasonsArray = new char[Enum.GetNames(typeof (VoidType)).Length];
      DefaultYards = new List<Guid>();
      UseDefaultYards = false;
      DefaultYards = new List<Guid>();
      GeneralLedgerPath = string.Empty;
      UseBuyBackgroundImage = false;
      BuyBackgroundImage = null;
      UseStandardImageForPayTicket = false;
      StandardImageForPayTicketImage = null;
    }

    #region Wrapped Properties

    /// <summary>
    /// The CurrentInventoryMonth setter searches this list for the current month name. If the name
    /// produced by DateTime.Now.ToString("MMMM") is not in the list, FirstOrDefault returns null.
    /// </summary>
    public List<string> CalendarMonthList
    {
      get { return ComboListRepository.GetCalendarMonths; }
    }

    public List<string> CalendarYearList
    {
      get { return ComboListRepository.GetValidYears; }
    }

    /// <summary>
    /// Each of these labels is looked up again through the text-options helper on every get; none
    /// is cached or notified.
    /// </summary>
    public string EnforceBookingVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnBooking); }
    }

    public string EnforceContainerVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodesSetEnforceOnContainer); }
    }

    public string EnforceContractVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnContract); }
    }

    public string EnforceInvoiceVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnInvoice); }
    }

    public string EnforcePackVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnPack); }
    }

    public string EnforcePurchaseOrderVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnPurchaseOrder); }
    }

    public string EnforceShipmentVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnShipment); }
    }

    public string EnforceTicketVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmReasonCodeEnforceOnTicket); }
    }

    public string EnforceTransferVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmReasonCodeEnforceOnTransfer); }
    }

    public string EnforceTripVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnTrip); }
    }

    public string EnforceWorkOrderVoidDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.FrmOptReasonCodeOnWorkOrder); }
    }

    
    public bool AllowDecimal
    {
      get { return _allowDecimal; }
      set
      {
        if (_allowDecimal == value) return;

        _allowDecimal = value;

        NotifyChanged("AllowDecimal");
      }
    }

    /// <summary>
    /// True only while inventory updating is on and the service reply left the loaded month or year
    /// empty. For example, with InventoryUpdate true and a reply whose Month is null, the loaded
    /// values keep whatever they held before. If both were never set they stay null and this
    /// returns true, while a reply carrying a month and a year makes it false.
    /// </summary>
    public bool AllowInventoryDateChange
    {
      get
      {
        return (InventoryUpdate && (string.IsNullOrEmpty(LoadedCurrentInventoryMonth) ||
                                    string.IsNullOrEmpty(LoadedCurrentInventoryYear)));
      }
    }

    public bool ComputeLoyaltyRewards
    {
      get { return _computeLoyaltyRewards; }
      set
      {
        if (_computeLoyaltyRewards == value) return;

        _computeLoyaltyRewards = value;

        NotifyChanged("ComputeLoyaltyRewards");
      }
    }

    public Guid CurrencyId
    {
      get { return _currencyId; }
      set
      {
        if (_currencyId == value) return;

        _currencyId = value;

        NotifyChanged("CurrencyId");
      }
    }

    /// <summary>
    /// When the incoming value is empty and inventory updating is on, the current month name is
    /// substituted.
    /// </summary>
    public string CurrentInventoryMonth
    {
      get { return _currentInventoryMonth; }
      set
      {
        if (_currentInventoryMonth == value) return;

        _currentInventoryMonth = value;

        // Example: with InventoryUpdate true, assigning "" stores the current month name if
        // CalendarMonthList contains it, otherwise null. The equality guard above compared the
        // incoming "" and not the substituted value.
        if (string.IsNullOrEmpty(_currentInventoryMonth) && InventoryUpdate)
        {
          _currentInventoryMonth =
            CalendarMonthList.FirstOrDefault(item => item == DateTime.Now.ToString("MMMM"));
        }

        // Raised after any substitution, so bindings read the substituted month and not the empty
        // input.
        NotifyChanged("CurrentInventoryMonth");
      }
    }

    public string CurrentInventoryYear
    {
      get { return _currentInventoryYear; }
      set
      {
        if (_currentInventoryYear == value) return;

        _currentInventoryYear = value;

        // Same rule as the month: an empty value while inventory updating is on becomes the
        // current year's digits, or null if CalendarYearList lacks them.
        if (string.IsNullOrEmpty(_currentInventoryYear) && InventoryUpdate)
        {
          _currentInventoryYear = CalendarYearList.FirstOrDefault(item => item == DateTime.Now.Year.ToString());
        }

        NotifyChanged("CurrentInventoryYear");
      }
    }

    public DefaultScaleWeight DefaultScaleWeight
    {
      get { return _defaultScaleWeight; }
      set
      {
        if (_defaultScaleWeight == value) return;

        _defaultScaleWeight = value;

        NotifyChanged("DefaultScaleWeight");
      }
    }

    /// <summary>
    /// The guard compares references, so adding or removing items in the existing list raises no
    /// notification; only assigning a different list does.
    /// </summary>
    public List<Guid> DefaultYards
    {
      get { return _defaultYards; }
      set
      {
        if (_defaultYards == value) return;

        _defaultYards = value;

        NotifyChanged("DefaultYards");
      }
    }

    /// <summary>
    /// int.ToString never returns an empty string, so the port test is always true and the result
    /// depends on the address alone; a port of 0 still counts.
    /// </summary>
    public bool ExternalIpExists
    {
      get
      {
        return !string.IsNullOrEmpty(JpeggerExternalIpAddress) &&
               !string.IsNullOrEmpty(JpeggerExternalIpPort.ToString());
      }
    }

    public bool ForceBookingVoidReasons
    {
      get { return _forceBookingVoidReasons; }
      set
      {
        if (_forceBookingVoidReasons == value) return;

        _forceBookingVoidReasons = value;

        // The array slot is written after the notification. The array is changed in place, so no
        // ForceVoidReasonsArray notification fires.
        NotifyChanged("ForceBookingVoidReasons");

        // Example: setting this to true puts '1' at index (int)VoidType.Booking, provided that
        // index is inside the array; false puts '0' there.
        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Booking, _forceBookingVoidReasons);
      }
    }

    public bool ForceContainerVoidReasons
    {
      get { return _forceContainerVoidReasons; }
      set
      {
        if (_forceContainerVoidReasons == value) return;

        _forceContainerVoidReasons = value;

        NotifyChanged("ForceContainerVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Container, _forceContainerVoidReasons);
      }
    }

    public bool ForceContractVoidReasons
    {
      get { return _forceContractVoidReasons; }
      set
      {
        if (_forceContractVoidReasons == value) return;

        _forceContractVoidReasons = value;

        NotifyChanged("ForceContractVoidReasons");

        // The contract flag maps to VoidType.ContractHead; the invoice, shipment, ticket and
        // transfer flags below likewise map to their ...Head or ...SentHead values.
        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.ContractHead, _forceContractVoidReasons);
      }
    }

    public bool ForceInvoiceVoidReasons
    {
      get { return _forceInvoiceVoidReasons; }
      set
      {
        if (_forceInvoiceVoidReasons == value) return;

        _forceInvoiceVoidReasons = value;

        NotifyChanged("ForceInvoiceVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.InvoiceHead, _forceInvoiceVoidReasons);
      }
    }

    public bool ForcePackVoidReasons
    {
      get { return _forcePackVoidReasons; }
      set
      {
        if (_forcePackVoidReasons == value) return;

        _forcePackVoidReasons = value;

        NotifyChanged("ForcePackVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Pack, _forcePackVoidReasons);
      }
    }

    public bool ForcePurchaseOrderVoidReasons
    {
      get { return _forcePurchaseOrderVoidReasons; }
      set
      {
        if (_forcePurchaseOrderVoidReasons == value) return;

        _forcePurchaseOrderVoidReasons = value;

        NotifyChanged("ForcePurchaseOrderVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.PurchaseOrder, _forcePurchaseOrderVoidReasons);
      }
    }

    public bool ForceShipmentVoidReasons
    {
      get { return _forceShipmentVoidReasons; }
      set
      {
        if (_forceShipmentVoidReasons == value) return;

        _forceShipmentVoidReasons = value;

        NotifyChanged("ForceShipmentVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.ShipmentHead, _forceShipmentVoidReasons);
      }
    }

    public bool ForceTicketVoidReasons
    {
      get { return _forceTicketVoidReasons; }
      set
      {
        if (_forceTicketVoidReasons == value) return;

        _forceTicketVoidReasons = value;

        NotifyChanged("ForceTicketVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.TicketHead, _forceTicketVoidReasons);
      }
    }

    public bool ForceTransferVoidReasons
    {
      get { return _forceTransferVoidReasons; }
      set
      {
        if (_forceTransferVoidReasons == value) return;

        _forceTransferVoidReasons = value;

        NotifyChanged("ForceTransferVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.TransferSentHead, _forceTransferVoidReasons);
      }
    }

    public bool ForceTripVoidReasons
    {
      get { return _forceTripVoidReasons; }
      set
      {
        if (_forceTripVoidReasons == value) return;

        _forceTripVoidReasons = value;

        NotifyChanged("ForceTripVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Trip, _forceTripVoidReasons);
      }
    }

    /// <summary>
    /// Assigning a new array does not update the individual flags; call SetForceVoidCheckBoxes
    /// afterwards so the checkboxes match it.
    /// </summary>
    public char[] ForceVoidReasonsArray
    {
      get { return _forceVoidReasonsArray; }
      set
      {
        if (_forceVoidReasonsArray == value) return;

        _forceVoidReasonsArray = value;

        NotifyChanged("ForceVoidReasonsArray");
      }
    }

    public bool ForceWorkOrderVoidReasons
    {
      get { return _forceWorkOrderVoidReasons; }
      set
      {
        if (_forceWorkOrderVoidReasons == value) return;

        _forceWorkOrderVoidReasons = value;

        NotifyChanged("ForceWorkOrderVoidReasons");

        SetIsForceVoidReason(ForceVoidReasonsArray, VoidType.WorkOrder, _forceWorkOrderVoidReasons);
      }
    }

    public string GeneralLedgerPath
    {
      get { return _generalLedgerPath; }
      set
      {
        if (_generalLedgerPath == value) return;

        _generalLedgerPath = value;

        NotifyChanged("GeneralLedgerPath");
      }
    }

    public Guid Id
    {
      get { return _id; }
      set
      {
        if (_id == value) return;

        _id = value;

        NotifyChanged("Id");
      }
    }

    public bool InventoryFirstInFirstOut
    {
      get { return _inventoryFirstInFirstOut; }
      set
      {
        if (_inventoryFirstInFirstOut == value) return;

        _inventoryFirstInFirstOut = value;

        NotifyChanged("InventoryFirstInFirstOut");
      }
    }

    /// <summary>
    /// _inventoryUpdate is stored before either branch runs so the nested month and year setters,
    /// and AllowInventoryDateChange, see the new state.
    /// </summary>
    public bool InventoryUpdate
    {
      get { return _inventoryUpdate; }
      set
      {
        if (_inventoryUpdate == value) return;

        _inventoryUpdate = value;

        if (!value)
        {
          // InventoryUpdate is already false here, so the month and year setters keep the empty
          // strings instead of substituting current values.
          CurrentInventoryMonth = "";

          CurrentInventoryYear = "";

          // On the off path both notifications fire at once; on the on path they wait until the
          // service reply arrives.
          NotifyChanged("InventoryUpdate");

          NotifyChanged("AllowInventoryDateChange");
        }
        else
        {
          // The request carries the YardId current at the moment of the toggle. AsyncWorker runs
          // the service call and then hands its response to the callback below, with
          // ModelStatus.Loading passed as its last argument.
          AsyncWorker.Execute(() => GetLatestInventoryMonthByYard(new GetLatestInventoryMonthByYardRequest { YardId = YardId }),
                              response =>
                              {
                                if (response.Success)
                                {
                                  // A null Month leaves the loaded and current values untouched.
                                  // After an earlier switch-off the current values are "", and
                                  // they stay "" because their setters are not called.
                                  if (response.Month != null)
                                  {
                                    // The loaded value is stored before the current one. If the
                                    // reply's month is empty, the current setter still substitutes
                                    // today's month because InventoryUpdate is true, while the
                                    // loaded value stays empty, so AllowInventoryDateChange
                                    // becomes true.
                                    LoadedCurrentInventoryMonth = response.Month.CurrentInventoryMonth;

                                    CurrentInventoryMonth = response.Month.CurrentInventoryMonth;

                                    LoadedCurrentInventoryYear = response.Month.CurrentInventoryYear;

                                    CurrentInventoryYear = response.Month.CurrentInventoryYear;
                                  }

                                  NotifyChanged("InventoryUpdate");

                                  NotifyChanged("AllowInventoryDateChange");
                                }
                                else
                                {
                                  // The flag field stays true after a failed call. The
                                  // notification that follows only makes the view re-read it.
                                  MessageBoxHelper.ShowError(response.FailureInformation);

                                  NotifyChanged("InventoryUpdate");
                                }
                              }, null, ModelStatus.Loading);
        }
      }
    }

    public string JpeggerDatabaseName
    {
      get { return _jpeggerDatabaseName; }
      set
      {
        if (_jpeggerDatabaseName == value) return;

        _jpeggerDatabaseName = value;

        NotifyChanged("JpeggerDatabaseName");
      }
    }

    [RegexExpression(RegexExpressionAttribute.RegexExpressionTypes.IpAddress, TextBindingName.FrmOptIpAddress)]
    public string JpeggerExternalIpAddress
    {
      get { return _jpeggerExternalIpAddress; }
      set
      {
        if (_jpeggerExternalIpAddress == value) return;

        _jpeggerExternalIpAddress = value;

        NotifyChanged("JpeggerExternalIpAddress");

        NotifyChanged("ExternalIpExists");
      }
    }

    /// <summary>
    /// The upper bound matches the largest TCP/UDP port number.
    /// </summary>
    [Digits(TextBindingName.FrmOptIpAddress)]
    [Max(65535, TextBindingName.FrmOptIpAddress)]
    public int JpeggerExternalIpPort
    {
      get { return _jpeggerExternalIpPort; }
      set
      {
        if (_jpeggerExternalIpPort == value) return;

        _jpeggerExternalIpPort = value;

        NotifyChanged("JpeggerExternalIpPort");

        NotifyChanged("ExternalIpExists");
      }
    }

    public string JpeggerFetchLocation
    {
      get { return _jpeggerFetchLocation; }
      set
      {
        if (_jpeggerFetchLocation == value) return;

        _jpeggerFetchLocation = value;

        NotifyChanged("JpeggerFetchLocation");
      }
    }

    [RegexExpression(RegexExpressionAttribute.RegexExpressionTypes.IpAddress, TextBindingName.FrmOptIpAddress)]
    public string JpeggerInternalIpAddress
    {
      get { return _jpeggerInternalIpAddress; }
      set
      {
        if (_jpeggerInternalIpAddress == value) return;

        _jpeggerInternalIpAddress = value;

        NotifyChanged("JpeggerInternalIpAddress");
      }
    }

    [Digits(TextBindingName.FrmOptIpAddress)]
    [Max(65535, TextBindingName.FrmOptIpAddress)]
    public int JpeggerInternalIpPort
    {
      get { return _jpeggerInternalIpPort; }
      set
      {
        if (_jpeggerInternalIpPort == value) return;

        _jpeggerInternalIpPort = value;

        NotifyChanged("JpeggerInternalIpPort");
      }
    }

    public string JpeggerLicenseImagesPath
    {
      get { return _jpeggerLicenseImagesPath; }
      set
      {
        if (_jpeggerLicenseImagesPath == value) return;

        _jpeggerLicenseImagesPath = value;

        NotifyChanged("JpeggerLicenseImagesPath");
      }
    }

    public string JpeggerLocationCode
    {
      get { return _jpeggerLocationCode; }
      set
      {
        if (_jpeggerLocationCode == value) return;

        _jpeggerLocationCode = value;

        NotifyChanged("JpeggerLocationCode");
      }
    }

    public bool JpeggerSaveIdImageOnTicketClose
    {
      get { return _jpeggerSaveIdImageOnTicketClose; }
      set
      {
        if (_jpeggerSaveIdImageOnTicketClose == value) return;

        _jpeggerSaveIdImageOnTicketClose = value;

        NotifyChanged("JpeggerSaveIdImageOnTicketClose");
      }
    }

    public string JpeggerThumbnailImagesPath
    {
      get { return _jpeggerThumbnailImagesPath; }
      set
      {
        if (_jpeggerThumbnailImagesPath == value) return;

        _jpeggerThumbnailImagesPath = value;

        NotifyChanged("JpeggerThumbnailImagesPath");
      }
    }

    public int JpeggerTimeOutCounter
    {
      get { return _jpeggerTimeOutCounter; }
      set
      {
        if (_jpeggerTimeOutCounter == value) return;

        _jpeggerTimeOutCounter = value;

        NotifyChanged("JpeggerTimeOutCounter");
      }
    }

    public bool JpeggerUseFetch
    {
      get { return _jpeggerUseFetch; }
      set
      {
        if (_jpeggerUseFetch == value) return;

        _jpeggerUseFetch = value;

        NotifyChanged("JpeggerUseFetch");
      }
    }

    public bool JpeggerUseLocationCode
    {
      get { return _jpeggerUseLocationCode; }
      set
      {
        if (_jpeggerUseLocationCode == value) return;

        _jpeggerUseLocationCode = value;

        NotifyChanged("JpeggerUseLocationCode");
      }
    }

    public Guid LanguageId
    {
      get { return _languageId; }
      set
      {
        if (_languageId == value) return;

        _languageId = value;

        NotifyChanged("LanguageId");
      }
    }

    public DateTime LastModifiedDate
    {
      get { return _lastModifiedDate; }
      set
      {
        if (_lastModifiedDate == value) return;

        _lastModifiedDate = value;

        NotifyChanged("LastModifiedDate");
      }
    }

    /// <summary>
    /// Builds a new BitmapImage on every get: it decodes LogoImage when bytes exist, otherwise it
    /// loads the relative no-logo resource.
    /// </summary>
    public BitmapImage LogoBitmap
    {
      get
      {
        if (LogoImage != null)
          return Helper.GetBitmapImageFromByteArray(LogoImage);

        return new BitmapImage(new Uri("/images/nologo.png", UriKind.Relative));
      }
    }

    public byte[] LogoImage
    {
      get { return _logoImage; }
      set
      {
        if (_logoImage == value) return;

        _logoImage = value;

        NotifyChanged("LogoImage");
        // LogoBitmap has no backing field, so this notification is what makes the view reload the
        // picture after the bytes change. The other image setters below pair their notifications
        // the same way.
        NotifyChanged("LogoBitmap");
      }
    }

    /// <summary>
    /// Same pattern as LogoBitmap: decoded bytes when present, otherwise the bundled buy
    /// background.
    /// </summary>
    public BitmapImage BuyBackgroundBitmap
    {
      get
      {
        if (BuyBackgroundImage != null)
          return Helper.GetBitmapImageFromByteArray(BuyBackgroundImage);

        return new BitmapImage(new Uri("/Images/FenlaRaBg_Buy.jpg", UriKind.Relative));
      }
    }

    public byte[] BuyBackgroundImage
    {
      get { return _buyBackgroundImage; }
      set
      {
        if (_buyBackgroundImage == value) return;

        _buyBackgroundImage = value;

        NotifyChanged("BuyBackgroundImage");
        NotifyChanged("BuyBackgroundBitmap");
      }
    }

    /// <summary>
    /// Falls back to the bundled placeholder image when no pay-ticket image bytes are set.
    /// </summary>
    public BitmapImage StandardImageForPayTicketBitmap
    {
      get
      {
        if (StandardImageForPayTicketImage != null)
          return Helper.GetBitmapImageFromByteArray(StandardImageForPayTicketImage);

        return new BitmapImage(new Uri("/Images/NoIdImage.png", UriKind.Relative));
      }
    }

    public byte[] StandardImageForPayTicketImage
    {
      get { return _standardImageForPayTicketImage; }
      set
      {
        if (_standardImageForPayTicketImage == value) return;

        _standardImageForPayTicketImage = value;

        NotifyChanged("StandardImageForPayTicketImage");
        NotifyChanged("StandardImageForPayTicketBitmap");
      }
    }

    /// <summary>
    /// Falls back to a bundled image for the signature pad when no logo bytes are set.
    /// </summary>
    public BitmapImage LogoImageForSignaturePadBitmap
    {
      get
      {
        if (LogoImageForSignaturePad != null)
          return Helper.GetBitmapImageFromByteArray(LogoImageForSignaturePad);

        return new BitmapImage(new Uri("/Images/SDmain.jpg", UriKind.Relative));
      }
    }

    public byte[] LogoImageForSignaturePad
    {
      get { return _logoImageForSignaturePad; }
      set
      {
        if (_logoImageForSignaturePad == value) return;

        _logoImageForSignaturePad = value;

        NotifyChanged("LogoImageForSignaturePad");
        NotifyChanged("LogoImageForSignaturePadBitmap");
      }
    }

    public int? LoyaltyTier
    {
      get { return _loyaltyTier; }
      set
      {
        if (_loyaltyTier == value) return;

        _loyaltyTier = value;

        NotifyChanged("LoyaltyTier");
      }
    }

    public bool MobileSignatureAtClose
    {
      get { return _mobileSignatureAtClose; }
      set
      {
        if (_mobileSignatureAtClose == value) return;

        _mobileSignatureAtClose = value;

        NotifyChanged("MobileSignatureAtClose");
      }
    }

    public bool MobileSignatureAtPay
    {
      get { return _mobileSignatureAtPay; }
      set
      {
        if (_mobileSignatureAtPay == value) return;

        _mobileSignatureAtPay = value;

        NotifyChanged("MobileSignatureAtPay");
      }
    }

    public string MobileSignatureCamera
    {
      get { return _mobileSignatureCamera; }
      set
      {
        if (_mobileSignatureCamera == value) return;

        _mobileSignatureCamera = value;

        NotifyChanged("MobileSignatureCamera");
      }
    }

    public bool MobileSignatureEnabled
    {
      get { return _mobileSignatureEnabled; }
      set
      {
        if (_mobileSignatureEnabled == value) return;

        _mobileSignatureEnabled = value;

        NotifyChanged("MobileSignatureEnabled");
      }
    }

    public string MobileSignaturePath
    {
      get { return _mobileSignaturePath; }
      set
      {
        if (_mobileSignaturePath == value) return;

        _mobileSignaturePath = value;

        NotifyChanged("MobileSignaturePath");
      }
    }

    public bool NtepEnforce
    {
      get { return _ntepEnforce; }
      set
      {
        if (_ntepEnforce == value) return;

        _ntepEnforce = value;

        NotifyChanged("NtepEnforce");
      }
    }

    public bool RoundLoyaltyRewards
    {
      get { return _roundLoyaltyRewards; }
      set
      {
        if (_roundLoyaltyRewards == value) return;

        _roundLoyaltyRewards = value;

        NotifyChanged("RoundLoyaltyRewards");
      }
    }

    [Required(true,TextBindingName.FrmOptIpAddress)]
    public string RulesEngineFileName
    {
      get { return _rulesEngineFileName; }
      set
      {
        if (_rulesEngineFileName == value) return;

        _rulesEngineFileName = value;

        NotifyChanged("RulesEngineFileName");
      }
    }

    public string TimeZoneId
    {
      get { return _timeZoneId; }
      set
      {
        if (_timeZoneId == value) return;

        _timeZoneId = value;

        NotifyChanged("TimeZoneId");
      }
    }

    public ObservableCollection<TimeZoneInformation> TimeZoneList
    {
      get { return _timeZoneList; }
      set
      {
        if (_timeZoneList == value) return;

        _timeZoneList = value;

        NotifyChanged("TimeZoneList");
      }
    }

    public bool UseDefaultYards
    {
      get { return _useDefaultYards; }
      set
      {
        if (_useDefaultYards == value) return;

        _useDefaultYards = value;

        NotifyChanged("UseDefaultYards");
      }
    }

    public bool UseExternalJpeggerViewer
    {
      get { return _useExternalJpeggerViewer; }
      set
      {
        if (_useExternalJpeggerViewer == value) return;

        _useExternalJpeggerViewer = value;

        NotifyChanged("UseExternalJpeggerViewer");
      }
    }

    /// <summary>
    /// No equality guard, so every assignment notifies, even when the value is unchanged; the next
    /// three toggles behave the same.
    /// </summary>
    public bool UseLogoOnReports
    {
      get { return _useLogoOnReports; }
      set
      {
        _useLogoOnReports = value;

        NotifyChanged("UseLogoOnReports");
      }
    }

    public bool UseBuyBackgroundImage
    {
      get { return _useBuyBackgroundImage; }
      set
      {
        _useBuyBackgroundImage = value;

        NotifyChanged("UseBuyBackgroundImage");
      }
    }

    public bool UseStandardImageForPayTicket
    {
      get { return _useStandardImageForPayTicket; }
      set
      {
        _useStandardImageForPayTicket = value;

        NotifyChanged("UseStandardImageForPayTicket");
      }
    }

    public bool UseLogoOnSignaturePad
    {
      get { return _useLogoOnSignaturePad; }
      set
      {
        _useLogoOnSignaturePad = value;

        NotifyChanged("UseLogoOnSignaturePad");
      }
    }

    /// <summary>
    /// Builds a fresh list from the DefaultScaleWeight enum on every get.
    /// </summary>
    public List<EnumsForBinding<DefaultScaleWeight>> WeightUnitList
    {
      get { return EnumSupport.GetEnumForBinding<DefaultScaleWeight>(); }
    }

    public Guid YardId
    {
      get { return _yardId; }
      set
      {
        if (_yardId == value) return;

        _yardId = value;

        NotifyChanged("YardId");
      }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// Loads each enforcement flag from ForceVoidReasonsArray. Each flag setter then writes back
    /// the same character to the same slot, so the array's contents do not change. A flag whose
    /// value is already correct returns early and writes nothing.
    /// </summary>
    public void SetForceVoidCheckBoxes()
    {
      // With no array the flags keep their current values.
      if (ForceVoidReasonsArray == null) return;

      ForceBookingVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Booking);

      ForceContainerVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Container);

      ForceTicketVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.TicketHead);

      ForceTransferVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.TransferSentHead);

      ForceShipmentVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.ShipmentHead);

      ForceContractVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.ContractHead);

      ForceInvoiceVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.InvoiceHead);

      ForcePackVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Pack);

      ForceTripVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.Trip);

      ForceWorkOrderVoidReasons = GetIsForceVoidReason(ForceVoidReasonsArray, VoidType.WorkOrder);
    }

    /// <summary>
    /// Reads the slot at the enum's integer value and returns true only for '1'. An index at or
    /// past the end, '0', '\0' or any other character gives false.
    /// </summary>
    private static bool GetIsForceVoidReason(IList<char> charArray, VoidType voidType)
    {
      // Any exception, such as a null list, is swallowed and reported as not enforced.
      try
      {
        var arrayNumber = (int) voidType;

        var value = false;

        if (charArray.Count > arrayNumber)
        {
          value = charArray[arrayNumber] == '1';
        }

        return value;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Runs synchronously through ServiceHelper and is the work half of the call made from the
    /// InventoryUpdate setter.
    /// </summary>
    private static GetLatestInventoryMonthByYardResponse GetLatestInventoryMonthByYard(
      GetLatestInventoryMonthByYardRequest request)
    {
      var serviceHelper = new ServiceHelper();

      var result =
        serviceHelper.Call<IBackOfficeService>(service => service.GetLatestInventoryMonthByYard(request)) as
          GetLatestInventoryMonthByYardResponse;

      // A null or differently typed reply is replaced by the response from PopulateNullResponse,
      // so the callback does not receive null directly.
      return result ?? ServiceHelper.PopulateNullResponse<GetLatestInventoryMonthByYardResponse>();
    }

    /// <summary>
    /// Writes '1' or '0' at the enum's integer value. A char[] passed as IList&lt;char&gt; is
    /// modified in place, and an index outside the list is silently skipped.
    /// </summary>
    private static void SetIsForceVoidReason(IList<char> charArray, VoidType voidType, bool value)
    {
      try
      {
        var arrayNumber = (int) voidType;

        if (charArray.Count > arrayNumber)
        {
          charArray[arrayNumber] = value ? '1' : '0';
        }
      }
      catch
      {
        // Reached on an exception, for example when the list is null or fixed-size in a way that
        // rejects the write. The flag property keeps its new value even though the array did not
        // change.
        StatusMessageHelper.Show("Update required in order to update this force void reason status.");
      }
    }

    #endregion
  }
}
