/*
 * Drives a numeric keypad dialog that collects a weight, a deduction or a pre-weigh value, either
 * typed or read from a serial-port scale. A constructor sets ScaleStyle and starting values, then
 * calls Initialize to build the commands and LoadData to fill the scale or deduction list;
 * choosing an option loads that scale's settings from ComputerSettings and may start a reading at
 * once. Key presses build text in CurrentWeight, which is copied into GrossWeight or TareWeight
 * for truck weighing. Plus adds values to WeightCollection and TotalWeight, and OkExecution closes
 * the view, writes a scale weight log through IBackOfficeService and may fire the Jpegger camera.
 * ReadWeight runs GetScaleWeight on a worker to read framed characters from the COM port until
 * enough matching frames arrive, and SetScaleWeight then applies the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    /// <summary>
    /// Keeps the keypad text, the truck gross and tare state, the serial framing settings for the
    /// chosen scale and the view's visibility flags; most setters raise NotifyChanged so the bound
    /// view refreshes.
    /// </summary>
    public class ScaleViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Almost every method branches on this value, so constructors assign it before Initialize
        /// and LoadData run; as a plain field, changing it later raises no notification and does
        /// not refresh RequestedScaleType or IsReadOnly.
        /// </summary>
        public ScaleStyle ScaleStyle;

        /// <summary>
        /// Receives the last parsed scale reading, written through the out parameter in
        /// SetScaleWeight; Plus and OkExecution fire the camera only when the typed value differs
        /// from it, and UpdateScaleLogImplementation logs it.
        /// </summary>
        public decimal ScaleWeight;

        /// <summary>
        /// Every other constructor chains here, so LiveFeedViewModel exists before LoadLiveFeed or
        /// Close touch it.
        /// </summary>
        public ScaleViewModel()
        {
            LiveFeedViewModel = new LiveFeedViewModel(false);
        }

        #region Numpad Data

        /// <summary>
        /// Keypad Key Pressing Events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="keyboardArgs"></param>
        internal void KeyPressHandler(object sender, KeyboardArgs keyboardArgs)
        {
            // HandleKeyAsync runs through AsyncWorker, so the key is processed on a worker and the
            // empty callback ignores its result; ClearString relies on this when it clears the
            // text box through its Dispatcher.
            AsyncWorker.Execute(
                () => HandleKeyAsync(keyboardArgs.Value),
                response =>
                {

                });

            // The event is marked handled at once, before the worker finishes, so it counts as
            // consumed whatever the key turns out to be.
            keyboardArgs.IsHandled = true;
        }

        /// <summary>
        /// Maps keypad strings to edits: "-" flips the sign, "&lt;-" drops the last character,
        /// "clear" empties the text, and anything else goes to AppendKeyValue, which ignores keys
        /// without a digit or dot. A non-string value becomes null and falls to the default case;
        /// the method always returns true so the worker has a result.
        /// </summary>
        bool HandleKeyAsync(object o)
        {
            var val = o as string;
            switch (val)
            {
                case "-":
                    InverseWeight();
                    break;
                case "<-":
                    RemoveChar();
                    break;
                case "clear":
                    ClearString();
                    break;
                default:
                    AppendKeyValue(val);
                    break;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Sets up the dialog for one weighing step; refData supplies the log reference, ticketData
        /// the camera ticket, and truckWeightData any existing gross and tare.
        /// </summary>
        public ScaleViewModel(ScaleStyle scaleStyle, ScaleOptionDataViewModel lastScaleSelected, JpeggerCaptureDataModel ticketData = null, TruckWeightDataViewModel truckWeightData = null, decimal grossOrQuantityValue = 0, WeightReferenceDataModel refData = null)
            : this()
        {
            // A value of 0 leaves the text empty; a value such as 12.5 becomes "12.5" because the
            // invariant culture is used.
            if (grossOrQuantityValue != 0)
            {
                SetTextValue(grossOrQuantityValue.ToString(CultureInfo.InvariantCulture));
            }

            // Without refData both reference fields stay null, so OkExecution skips UpdateScaleLog
            // entirely.
            if (refData != null)
            {
                _referenceType = refData.ReferenceType;
                _referenceId = refData.ReferenceId;
            }
            TicketData = ticketData;
            EnableOkButton = false;
            EnableScaleReadButton = false;
            ScaleStyle = scaleStyle;
            // This only shows the decimal key; AppendKeyValue separately rejects "." unless
            // YardOptions.AllowDecimal is set.
            if ((scaleStyle == ScaleStyle.Disposition_Deduction) || (YardOptions.AllowDecimal))
            {
                DecimalVisibility = Visibility.Visible;
            }
            // Builds the commands; it must run before anything calls CancelRead, which sets
            // ReadScaleCmd.Caption.
            Initialize();

            // Here a zero gross or tare becomes an empty string, so the field shows blank instead
            // of 0.
            if (truckWeightData != null)
            {
                GrossWeight = truckWeightData.GrossWeight != 0 ? truckWeightData.GrossWeight.ToString(CultureInfo.InvariantCulture) : string.Empty;
                TareWeight = truckWeightData.Tareweight != 0 ? truckWeightData.Tareweight.ToString(CultureInfo.InvariantCulture) : string.Empty;
                IsPercent = truckWeightData.UsePercent;
                // Only the non-percent case sets IsWeight; for percent it keeps its previous
                // value.
                if (!IsPercent)
                {
                    IsWeight = true;
                }
            }
            // A null argument keeps the default empty option, so LoadData can always read
            // LastScaleSelected.Id; the setter also loads that scale's settings when its Id is
            // non-empty, before LoadData uses it to choose SelectedOption.
            LastScaleSelected = lastScaleSelected ?? LastScaleSelected;
            LoadData();
        }

        #region LiveStreamFromCamera

        public LiveFeedViewModel LiveFeedViewModel { get; set; }

        /// <summary>
        /// Starts the live camera feed for the scale whose settings match SelectedOption.Id; if
        /// ComputerSettings lists no such scale, no feed is started.
        /// </summary>
        private void LoadLiveFeed()
        {
            var scaleInfo = ComputerSettings.ScaleDataList.FirstOrDefault(s => s.Id == SelectedOption.Id);
            if (scaleInfo != null)
            {
                LiveFeedViewModel.Start(scaleInfo.ThumbnailCamera);
            }

        }

        #endregion

        /// <summary>
        /// Follows the same steps as the other full constructor, but takes the camera callback from
        /// the parameters, turns zero truck weights into "0" and re-applies the text at the end.
        /// </summary>
        public ScaleViewModel(ScaleParameters scaleParameters)
            : this()
        {
            OnPostCameraFire = scaleParameters.OnPostCameraFire;
            // Assigned directly instead of through SetTextValue, so nothing is copied into the
            // truck fields until the call at the end of the constructor.
            CurrentWeight = scaleParameters.GrossOrQuantityValue != 0
                ? scaleParameters.GrossOrQuantityValue.ToString(CultureInfo.InvariantCulture)
                : string.Empty;
            if (scaleParameters.ReferenceData != null)
            {
                _referenceType = scaleParameters.ReferenceData.ReferenceType;
                _referenceId = scaleParameters.ReferenceData.ReferenceId;
            }
            TicketData = scaleParameters.TicketData;
            EnableOkButton = false;
            EnableScaleReadButton = false;
            ScaleStyle = scaleParameters.ScaleStyle;
            if ((scaleParameters.ScaleStyle == ScaleStyle.Disposition_Deduction) || (YardOptions.AllowDecimal))
            {
                DecimalVisibility = Visibility.Visible;
            }
            Initialize();

            var truckWeightData = scaleParameters.TruckWeightData;
            if (truckWeightData != null)
            {
                // Unlike the other constructor, a zero gross or tare is shown as "0" here.
                GrossWeight = truckWeightData.GrossWeight != 0 ? truckWeightData.GrossWeight.ToString(CultureInfo.InvariantCulture) : "0";
                TareWeight = truckWeightData.Tareweight != 0 ? truckWeightData.Tareweight.ToString(CultureInfo.InvariantCulture) : "0";
                IsPercent = truckWeightData.UsePercent;
                if (!IsPercent)
                {
                    IsWeight = true;
                }
            }
            // Null keeps the default empty option so LoadData can read its Id.
            LastScaleSelected = scaleParameters.LastScaleSelected ?? LastScaleSelected;
            LoadData();
            // Re-applies CurrentWeight as it stands after LoadData, through SetTextValue, so a
            // focused truck field gets the same text.
            SetTextValue(CurrentWeight);
        }

        /// <summary>
        /// Builds a view model only for displaying scale debug characters; it skips Initialize and
        /// LoadData, so the keypad commands stay null and only the Close action exists.
        /// </summary>
        public ScaleViewModel(IEnumerable<DebugDataViewModel> debugArray)
            : this()
        {
            foreach (var item in debugArray)
            {
                // Each entry is copied into a new DebugDataViewModel, so DebugArray does not hold
                // the caller's objects.
                DebugArray.Add(new DebugDataViewModel
                {
                    AscChar = item.AscChar,
                    Character = item.Character,
                    Position = item.Position,
                    WeightString = item.WeightString
                });
            }
            Actions.Add(new ViewAction("Close", false, (a, o) => Close(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        #region Temp Addition Indicator (for Trucks)

        /// <summary>
        /// Shows the pending sum ahead of the weight being typed, e.g. 300 gives "300 + "; zero or
        /// a negative value gives an empty string.
        /// </summary>
        public string TempAdditionWeightDisplay
        {
            get { return TempAdditionWeight > 0 ? string.Format("{0} + ", TempAdditionWeight) : ""; }
        }

        /// <summary>
        /// Temp weight to factor in, which is currently entered but not yet added to the gross or tare
        /// </summary>
        private decimal _tempAdditionWeight;
        /// <summary>
        /// Holds the running sum from Plus in truck mode until OK or a focus switch folds it into
        /// GrossWeight or TareWeight; the setter also refreshes TempAdditionWeightDisplay.
        /// </summary>
        public decimal TempAdditionWeight
        {
            get { return _tempAdditionWeight; }
            set
            {
                _tempAdditionWeight = value;
                NotifyChanged("TempAdditionWeight");
                NotifyChanged("TempAdditionWeightDisplay");
            }
        }

        #endregion

        #region Properties

        public string UnitsOfMeasure { get; set; }
        public Guid UnitsOfMeasureId { get; set; }

        /// <summary>
        /// The ticket a camera picture is filed under; when it is null, CallJpeggerCamera and the
        /// camera step of OkExecution return early.
        /// </summary>
        public JpeggerCaptureDataModel TicketData { get; set; }
        /// <summary>
        /// These actions are created in Initialize and stay null until it runs.
        /// </summary>
        public ViewAction GetKey { get; set; }
        public ViewAction BackSpaceCmd { get; set; }
        public ViewAction ClearCmd { get; set; }
        public ViewAction ClearAllCmd { get; set; }
        public ViewAction OkCmd { get; set; }
        public ViewAction CancelCmd { get; set; }
        public ViewAction PlusCmd { get; set; }

        public ViewAction KeyDownCmd { get; set; }

        public ViewAction ReadScaleCmd { get; set; }

        public ViewAction SetCurrentControl { get; set; }

        public ViewAction AddOptionCommand { get; set; }

        public ViewAction RemoveDeductWeightDollar { get; set; }

        /// <summary>
        /// gets or sets if the scale has a picture
        /// </summary>
        public bool ScalePictureExists { get; set; }

        /// <summary>
        /// Turns underscores into spaces and appends the selected option's string form in
        /// parentheses, e.g. Gross_Weight gives "Gross Weight (" followed by that text and ")"; no
        /// change notification is raised for it.
        /// </summary>
        public string RequestedScaleType
        {
            get
            {
                return ScaleStyle.ToString().Replace("_", " ") + " (" + SelectedOption + ")";
            }
        }

        public bool IsPercent { get; set; }

        public bool IsWeight { get; set; }

        /// <summary>
        /// Together with IsTareWeightFocused, this decides which truck field receives typed text,
        /// scale readings and Plus results; SetIsGrossFocused and SetIsTareFocused set one flag and
        /// clear the other.
        /// </summary>
        public Boolean IsGrossWeightFocused
        {
            get { return _isGrossWeightFocused; }
            set
            {
                _isGrossWeightFocused = value;
                NotifyChanged("IsGrossWeightFocused");
            }
        }
        private bool _isGrossWeightFocused;

        public Boolean IsTareWeightFocused
        {
            get { return _isTareWeightFocused; }
            set
            {
                _isTareWeightFocused = value;
                NotifyChanged("IsTareWeightFocused");
            }
        }
        private bool _isTareWeightFocused;

        /// <summary>
        /// Option Prompt to be displayed
        /// </summary>
        public string OptionPrompt
        {
            get
            {
                return _optionPrompt;
            }
            set
            {
                _optionPrompt = value;
                NotifyChanged("OptionPrompt");
            }
        }

        private string _optionPrompt;

        /// <summary>
        /// Reference Id to be saved in Scale Weight Log
        /// </summary>
        private readonly Guid? _referenceId;

        /// <summary>
        /// Reference Type to be saved in the Scale Weight Log - ( Ticket, Tag, ContainerCount)
        /// </summary>
        private readonly WeightLogReferenceType? _referenceType;

        private bool _enableOkButton;

        private string _grossWeight;

        private string _tareWeight;

        /// <summary>
        /// Kept equal to the sum of WeightCollection by AddTheWeightCollection; ClearAll sets it
        /// back to 0.
        /// </summary>
        private decimal _totalWeight;

        private bool _enableScaleReadButton;

        /// <summary>
        /// Collection of OptionDataViewModel
        /// </summary>
        public ObservableCollection<ScaleOptionDataViewModel> OptionCollection
        {
            get
            {
                return _optionCollection;
            }
            // The setter raises no notification; LoadData swaps in a new collection and raises
            // "OptionCollection" once at its end.
            set
            {
                _optionCollection = value;
            }
        }

        /// <summary>
        /// Collection of OptionDataViewModel
        /// </summary>
        public ObservableCollection<ScaleOptionDataViewModel> SelectedOptionCollection
        {
            get
            {
                return _selectedOptionCollection;
            }
            set
            {
                _selectedOptionCollection = value;
            }
        }
        /// <summary>
        /// Holds the scale used in an earlier step; OkExecution compares its Id with SelectedOption
        /// to warn about a scale switch between gross and tare.
        /// </summary>
        public ScaleOptionDataViewModel LastScaleSelected
        {
            get
            {
                return _lastScaleSelected;
            }
            // Unlike SelectedOption, assigning this only loads scale settings and changes no
            // buttons.
            set
            {
                _lastScaleSelected = value;
                if (value != null && value.Id != Guid.Empty)
                {
                    LoadScaleInformation(value.Id);
                }
            }
        }

        public ScaleOptionDataViewModel SelectedOption
        {
            get
            {
                return _selectedOption;
            }
            // A null or empty option disables OK and Read Scale; a real one loads its settings and
            // starts its live feed, in that order.
            set
            {
                _selectedOption = value;

                var enable = value != null && value.Id != Guid.Empty;
                EnableOkButton = enable;
                EnableScaleReadButton = enable;
                if (enable)
                {
                    LoadScaleInformation(value.Id);
                    LoadLiveFeed();
                }
                NotifyChanged("SelectedOption");
                // For a scale that is not manual and a list of at most one option, a Gross_Weight
                // or Tare_Weight step whose manual-entry setting is 1 starts a reading
                // immediately. For example, a single attached scale makes LoadData select it and
                // the reading begins; with two scales the user must press Read Scale.
                if ((ScaleData.IsManualScale) || (OptionCollection.Count() > 1))
                {
                    return;
                }

                if ((ScaleStyle == ScaleStyle.Gross_Weight && ScaleData.GrossWeightManualEntry == 1) ||
                    (ScaleStyle == ScaleStyle.Tare_Weight && ScaleData.TareWeightManualEntry == 1))
                {
                    ReadScale();
                }
            }
        }

        /// <summary>
        /// The entry highlighted in the list of chosen deductions; RemoveSelectedWeightDollar moves
        /// it back to OptionCollection.
        /// </summary>
        public ScaleOptionDataViewModel SelectedOptionFromList
        {
            get
            {
                return _selectedOptionFromList;
            }
            set
            {
                _selectedOptionFromList = value;
                NotifyChanged("SelectedOptionFromList");
            }
        }

        public bool EnableOkButton
        {
            get { return _enableOkButton; }
            set
            {
                _enableOkButton = value;
                NotifyChanged("EnableOkButton");
            }
        }

        /// <summary>
        /// EnableScaleReadButton also sets this, so the button's visibility follows its enabled
        /// state.
        /// </summary>
        public Visibility ReadScaleVisibility
        {
            get { return _readScaleVisibility; }
            set
            {
                _readScaleVisibility = value;
                NotifyChanged("ReadScaleVisibility");
            }
        }

        public Visibility OptionSelectionVisibility
        {
            get { return _optionSelectionVisibility; }
            set
            {
                _optionSelectionVisibility = value;
                NotifyChanged("OptionSelectionVisibility");
            }
        }

        public Visibility ScaleWeightDisplayVisibility
        {
            get { return _scaleWeightDisplayVisibility; }
            set
            {
                _scaleWeightDisplayVisibility = value;
                NotifyChanged("ScaleWeightDisplayVisibility");
            }
        }

        public Visibility DeductWeightDollarVisibility
        {
            get { return _deductWeightDollarVisibility; }
            set
            {
                _deductWeightDollarVisibility = value;
                NotifyChanged("DeductWeightDollarVisibility");
            }
        }

        public Visibility DecimalVisibility
        {
            get { return _decimalVisibility; }
            set
            {
                _decimalVisibility = value;
                NotifyChanged("DecimalVisibility");
            }
        }

        /// <summary>
        /// Raises IsReadOnly as well, because IsReadOnly is derived from this flag.
        /// </summary>
        public bool EnableKeypad
        {
            get { return _enableKeypad; }
            set
            {
                _enableKeypad = value;
                NotifyChanged("EnableKeypad");
                NotifyChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// True only for Gross_Weight and Tare_Weight with the keypad off; in every other style,
        /// including Truck_weight and Pre_Weigh, AppendKeyValue accepts digits even when
        /// EnableKeypad is false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (!EnableKeypad && (ScaleStyle == ScaleStyle.Gross_Weight || ScaleStyle == ScaleStyle.Tare_Weight));
            }
        }

        /// <summary>
        /// Allow Buttons to be pressed or enabled
        /// </summary>
        public bool AllowActions
        {
            get { return _allowActions; }
            set
            {
                _allowActions = value;
                NotifyChanged("AllowActions");
            }
        }

        /// <summary>
        /// Currently shown weight on digital scale
        /// </summary>
        public string CurrentWeight
        {
            get { return _currentWeight; }
            set
            {
                _currentWeight = value;
                NotifyChanged("CurrentWeight");
            }
        }

        /// <summary>
        /// Stored as text and may be empty, "0" or a number; every change also refreshes
        /// TruckLoadNetWeight.
        /// </summary>
        public string GrossWeight
        {
            get { return _grossWeight; }
            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
                NotifyChanged("TruckLoadNetWeight");
            }
        }

        public string TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
                NotifyChanged("TruckLoadNetWeight");
            }
        }

        /// <summary>
        /// Also refreshes TotalWeightDisplay, which is derived from this value.
        /// </summary>
        public decimal TotalWeight
        {
            get { return _totalWeight; }

            set
            {
                _totalWeight = value;
                NotifyChanged("TotalWeight");
                NotifyChanged("TotalWeightDisplay");
            }
        }

        /// <summary>
        /// For example, a total of 1250 gives "Total: 1250".
        /// </summary>
        public string TotalWeightDisplay
        {
            get { return @"Total: " + TotalWeight; }
        }

        /// <summary>
        /// Empty or unparsable text counts as 0. For example, gross "40000", tare "15000" and
        /// TempAdditionWeight 500 give 25500 with gross focused and 24500 with tare focused.
        /// </summary>
        public decimal TruckLoadNetWeight
        {
            get
            {
                decimal gross;
                decimal.TryParse(GrossWeight, out gross);
                decimal tare;
                decimal.TryParse(TareWeight, out tare);
                var netWeight = gross - tare;
                if (IsGrossWeightFocused)
                {
                    netWeight = netWeight + TempAdditionWeight;
                }
                if (IsTareWeightFocused)
                {
                    netWeight = netWeight - TempAdditionWeight;
                }

                return netWeight;
            }
        }

        /// <summary>
        /// List of Previously entered weights( applicable for pre weigh )
        /// </summary>
        public ObservableCollection<decimal> WeightCollection
        {
            get { return _weightCollection; }
            set { _weightCollection = value; }
        }

        /// <summary>
        /// Data Stop determines number of bits and stop bit of a serial port
        /// </summary>
        public string DataStop { get; set; }

        /// <summary>
        /// DataStop is split on "/", e.g. "8/1" gives 8 data bits and 1 stop bit. A null DataStop
        /// or one without "/" makes these getters throw, which GetScaleWeight turns into a failed
        /// response.
        /// </summary>
        public int DataBits => Convert.ToInt32(Regex.Split(DataStop, "/")[0]);

        /// <summary>
        /// GetScaleWeight casts this to System.IO.Ports.StopBits, where 1 is One and 2 is Two.
        /// </summary>
        public int StopBits => Convert.ToInt32(Regex.Split(DataStop, "/")[1]);

        /// <summary>
        /// FormatWeight and GetScaleWeight read the positions and character codes below;
        /// LoadScaleInformation maps ScaleData onto this object for a scale that is not manual,
        /// before any reading.
        /// </summary>
        public int BufferSize { get; set; }

        /// <summary>
        /// Marks the start of weight position in the string of message from scale
        /// </summary>
        public int WeightBeginPosition { get; set; }

        /// <summary>
        /// Marks the end of weight position in the string of message from scale
        /// </summary>
        public int WeightEndPosition { get; set; }

        /// <summary>
        /// Number of Motion
        /// </summary>
        public int MotionPosition { get; set; }

        /// <summary>
        /// Position of unit of measures
        /// </summary>
        public int UnitsPosition { get; set; }

        /// <summary>
        /// Mode position
        /// </summary>
        public int ModePosition { get; set; }

        /// <summary>
        /// Char Code to start reading a message. refer to some code tables like this : http://www.asciitable.com/
        /// example STX := 'STX' or STX := 2
        /// </summary>
        public int StartOfText { get; set; }

        /// <summary>
        /// Char Code to indicate no motion in the string of messages from scale
        /// example NoMotionChar := 'SP' or NoMotionChar := 32
        /// </summary>
        public int NoMotionChar { get; set; }

        /// <summary>
        /// Char Code to indicate unit of measurement in the string of messages from scale
        /// example : = 'LB' or LbUnitsChar := 76
        /// </summary>
        public int LbUnitsChar { get; set; }

        /// <summary>
        /// Char Code for Gross mode in the string of messages from scale
        /// example  GrossModeChar = 'GS' or GrossModeChar := 71
        /// </summary>
        public int GrossModeChar { get; set; }

        /// <summary>
        /// Maximum number of characters the reading is allowed per read.
        /// </summary>
        public int MaxCharToRead { get; set; }

        /// <summary>
        /// Number of repeated the same weight occurred in the current read.
        /// </summary>
        public int NumberOfMatchingRead { get; set; }

        /// <summary>
        /// Added to the camera event code, e.g. "Gross_Weight(" + ScaleName + ")".
        /// </summary>
        public string ScaleName { get; set; }

        /// <summary>
        /// Thumbnail Camera Name initiliazed in Scale.
        /// </summary>
        public string ThumbnailCamera { get; set; }

        /// <summary>
        /// Determines the manual functionality for gross scale.
        /// </summary>
        public int GrossWeightManualEntry { get; set; }

        /// <summary>
        /// Determines the manual functionality for tare scale.
        /// </summary>
        public int TareWeightManualEntry { get; set; }

        /// <summary>
        /// For scale utilities, if this option is turned ON, the scale is determined to be a manual weigh scale. When a scale is manual, the weigh endpoints are ignored, and all values must be key-entered.
        /// </summary>
        public bool IsManualScale { get; set; }

        /// <summary>
        /// Check if Close or otherwise
        /// </summary>
        public bool OpenClose { get; set; }

        /// <summary>
        /// Data Logging is enabled in the General Settings Tab
        /// </summary>
        public bool DataLogging { get; set; }

        /// <summary>
        /// CallJpeggerCamera reads ScaleData.CameraName, not this property.
        /// </summary>
        public string CameraName { get; set; }

        /// <summary>
        /// The setter keeps ReadScaleVisibility in step: true shows the Read Scale button and false
        /// collapses it.
        /// </summary>
        public bool EnableScaleReadButton
        {
            get
            {
                return _enableScaleReadButton;
            }
            set
            {
                _enableScaleReadButton = value;
                if (_enableScaleReadButton)
                {
                    ReadScaleVisibility = Visibility.Visible;
                }
                else
                {
                    ReadScaleVisibility = Visibility.Collapsed;
                }
                NotifyChanged("ReadScaleVisibility");
                NotifyChanged("EnableScaleReadButton");
            }
        }

        /// <summary>
        /// gets the scale data
        /// </summary>
        public AttachedScaleListData ScaleData { get; set; }

        public string ScaleWeightDisplay { get; set; }

        /// <summary>
        /// Collection of Weight Debug Information
        /// </summary>
        public ObservableCollection<DebugDataViewModel> DebugArray
        {
            get
            {
                return _debugarray;
            }
            set
            {
                _debugarray = value;
                NotifyChanged("DebugArray");
            }
        }

        public string KeyDownText { get; set; }

        public string KeyUpText { get; set; }

        /// <summary>
        /// Keyboard Cancel click
        /// </summary>
        public bool IsCancel { get; set; }

        #endregion

        #region Collecting Scale Weights

        /// <summary>
        /// OK pressed during a reading only sets this flag; ReadWeight's callback clears it and
        /// runs OkExecution once the reading is applied.
        /// </summary>
        public bool IsOkPending { get; set; }

        /// <summary>
        /// True from the start of ReadWeight until its callback runs, so OkCmd defers instead of
        /// finishing with a half-read weight.
        /// </summary>
        public bool IsReadingScale { get; set; }

        /// <summary>
        /// A WPF control created with the view model, so construction must happen on an STA thread;
        /// ClearString clears its text through its Dispatcher.
        /// </summary>
        public TextBox CurrentText = new TextBox();

        private bool _allowActions = true;

        private string _currentWeight = string.Empty;

        /// <summary>
        /// Hidden by default; the full constructors show it for Disposition_Deduction or when
        /// decimals are allowed.
        /// </summary>
        private Visibility _decimalVisibility = Visibility.Hidden;

        private Visibility _deductWeightDollarVisibility = Visibility.Collapsed;

        private bool _enableKeypad = true;

        /// <summary>
        /// Starts as an empty option so the Id checks in LoadData and OkExecution have an object to
        /// read.
        /// </summary>
        private ScaleOptionDataViewModel _lastScaleSelected = new ScaleOptionDataViewModel();

        private ObservableCollection<ScaleOptionDataViewModel> _optionCollection = new ObservableCollection<ScaleOptionDataViewModel>();

        private Visibility _optionSelectionVisibility = Visibility.Hidden;

        private Visibility _readScaleVisibility = Visibility.Collapsed;

        private Visibility _scaleWeightDisplayVisibility = Visibility.Collapsed;

        /// <summary>
        /// Starts as an empty option with no name, so ReadScale shows "Please select a scale first"
        /// until a scale is chosen.
        /// </summary>
        private ScaleOptionDataViewModel _selectedOption = new ScaleOptionDataViewModel();

        private ObservableCollection<ScaleOptionDataViewModel> _selectedOptionCollection = new ObservableCollection<ScaleOptionDataViewModel>();

        private ScaleOptionDataViewModel _selectedOptionFromList = new ScaleOptionDataViewModel();

        private ObservableCollection<decimal> _weightCollection = new ObservableCollection<decimal>();

        private SerialPort comPort = new SerialPort();

        private readonly Guid _processId = Guid.NewGuid();

        /// <summary>
        /// ClearTextBeforeEntry starts true, so when a scale is loaded the first key press replaces
        /// the shown weight instead of appending to it.
        /// </summary>
        private void Initialize()
        {
            ClearTextBeforeEntry = true;
            RemoveDeductWeightDollar = new ViewAction("Remove", false, (a, o) => RemoveSelectedWeightDollar());
            GetKey = new ViewAction("key", false, (a, o) => AppendKeyValue(o));
            BackSpaceCmd = new ViewAction("BackSpace", false, (a, o) => RemoveChar());
            ClearCmd = new ViewAction("Clear", false, (a, o) => ClearString());
            ClearAllCmd = new ViewAction("Clear All", false, (a, o) => ClearAll());
            // OK pressed while a reading is in progress is recorded and replayed by ReadWeight's
            // callback.
            OkCmd = new ViewAction("Ok", false, (a, o) =>
            {
                if (IsReadingScale)
                {
                    IsOkPending = true;
                    return;
                }
                OkExecution();
            });
            // IsCancel is set before Close so ViewClosed handlers can tell a cancel from an OK.
            CancelCmd = new ViewAction("Cancel", false, (a, o) =>
            {
                IsCancel = true;
                Close();
            });
            PlusCmd = new ViewAction("Add", false, (a, o) => Plus());
            ReadScaleCmd = new ViewAction("Read Scale", false, (a, o) => ReadScale());
            NegativeCmd = new ViewAction("", false, (a, o) => InverseWeight());
            SetIsGrossFocusedCommand = new ViewActionLite(o => SetIsGrossFocused());
            SetIsTareFocusedCommand = new ViewActionLite(o => SetIsTareFocused());
            // AppendKeyValue clears the weight only after its read-only check, so a locked keypad
            // keeps the read weight.
            KeyDownCommand = new ViewActionLite(o => AppendKeyValue(o));
        }

        /// <summary>
        /// Shows the saved tare text; in truck mode, any pending sum from Plus is folded into
        /// GrossWeight and the entry list is emptied. For example, GrossWeight "5000" with
        /// TempAdditionWeight 30000 becomes "35000" and the temp sum returns to 0.
        /// </summary>
        private void SetIsTareFocused()
        {
            // Restore the saved temp value (whatever was written last for Tare)
            CurrentWeight = TareWeight;

            IsGrossWeightFocused = false;
            IsTareWeightFocused = true;

            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                decimal gross;
                decimal.TryParse(GrossWeight, out gross);
                gross += TempAdditionWeight;
                TempAdditionWeight = 0;
                GrossWeight = gross.ToString();
                WeightCollection.Clear();
            }
        }

        /// <summary>
        /// Mirror of SetIsTareFocused: shows the gross text and, in truck mode, folds any pending
        /// sum into TareWeight, e.g. tare "0" with 12000 pending becomes "12000".
        /// </summary>
        private void SetIsGrossFocused()
        {
            // Restore the saved temp value (whatever was written last for Gross)
            CurrentWeight = GrossWeight;

            IsTareWeightFocused = false;
            IsGrossWeightFocused = true;
            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                decimal tare;
                decimal.TryParse(TareWeight, out tare);
                tare += TempAdditionWeight;
                TempAdditionWeight = 0;
                TareWeight = tare.ToString();
                WeightCollection.Clear();
            }
        }

        public ViewAction NegativeCmd { get; set; }

        /// <summary>
        /// Inverses the weight for negative or positive
        /// </summary>
        private void InverseWeight()
        {
            // Text that does not parse, including empty text, is left as it is; otherwise "12"
            // becomes "-12" and "-12" becomes "12", and "0" becomes "-0". The result goes through
            // SetTextValue, so a focused truck field follows.
            decimal weightInt;
            if (!decimal.TryParse(CurrentWeight, out weightInt))
            {
                return;
            }
            if ((weightInt >= 0) && (CurrentWeight.IndexOf('-') == -1))
            {
                SetTextValue("-" + CurrentWeight);
            }
            else
            {
                SetTextValue(CurrentWeight.Replace("-", ""));
            }
        }

        /// <summary>
        /// Clears the curent Weight
        /// </summary>
        private void ClearWeight()
        {
            // Does nothing without ScaleData, so with no scale loaded the first key appends to any
            // pre-filled text. Otherwise the flag makes this a one-shot: SetScaleWeight runs with
            // an empty reading, which empties CurrentWeight, puts "0" into a focused truck field
            // and sets AllowActions back to true, and the flag is then cleared.
            if (ScaleData == null)
            {
                return;
            }

            if (ClearTextBeforeEntry)
            {
                SetScaleWeight(new GetScaleWeightResponse { ScaleWeight = string.Empty });
                ClearTextBeforeEntry = false;
            }
        }

        /// <summary>
        /// Removes the dollar weight on the select
        /// </summary>
        private void RemoveSelectedWeightDollar()
        {
            // Moves the highlighted deduction back to the available list; the add happens before
            // the remove, so the entry is briefly in both.
            OptionCollection.Add(SelectedOptionFromList);
            SelectedOptionCollection.Remove(SelectedOptionFromList);
        }

        /// <summary>
        /// Moves the current SelectedOption into SelectedOptionCollection and ignores its
        /// parameter.
        /// </summary>
        private void MoveSelectedOptions(object o)
        {
            SelectedOptionCollection.Add(SelectedOption);
            OptionCollection.Remove(SelectedOption);
        }

        /// <summary>
        /// Raised by Close before the controller closes the view, so handlers can still read
        /// IsCancel, CurrentWeight, TotalWeight and the truck weights.
        /// </summary>
        public EventHandler ViewClosed;
        /// <summary>
        /// Closes the virtual keypad
        /// </summary>
        private void Close()
        {
            // Kill the live feed
            LiveFeedViewModel.Stop();

            // Raise the ViewClosed event
            if (ViewClosed != null)
            {
                ViewClosed(this, new EventArgs());
            }

            // A partial view is hosted inside another view, so Close only stops the feed and
            // raises ViewClosed, leaving removal to the host.
            if (!IsPartialView)
            {
                Controller.CloseViewForModel(this);
            }
            
        }

        public bool IsPartialView { get; set; }


        /// <summary>
        /// Get Watched User Defined List Values
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // A null service result is replaced by ServiceHelper.PopulateNullResponse, so
            // LoadData's callback reads response.Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        /// <summary>
        /// Rebuilds the option list and visibility for the current ScaleStyle. The blocks run in
        /// order and later ones override earlier ones, so Pre_Weigh turns the keypad back on after
        /// the scale block locked it.
        /// </summary>
        internal void LoadData()
        {
            // A new collection on each call stops repeated loads from adding duplicates; since the
            // setter raises nothing, the view learns of it from the notification at the end.
            OptionCollection = new ObservableCollection<ScaleOptionDataViewModel>();

            OptionPrompt = ScaleStyle.ToString().Replace("_", " ");

            OptionSelectionVisibility = Visibility.Visible;
            ScaleWeightDisplayVisibility = Visibility.Visible;
            if ((ScaleStyle == ScaleStyle.Gross_Weight) ||
                (ScaleStyle == ScaleStyle.Tare_Weight) ||
                (ScaleStyle == ScaleStyle.Truck_weight) ||
                (ScaleStyle == ScaleStyle.Pre_Weigh))
            {
                // With scales attached, they are listed by ScaleNumber and the keypad is locked
                // until a reading or the scale settings unlock it. For example, scales numbered 2
                // and 1 are listed as 1 then 2.
                if (ComputerSettings.ScaleDataList.Any())
                {
                    EnableKeypad = false;
                    foreach (
                        AttachedScaleListData item in
                        ComputerSettings.ScaleDataList.OrderBy(s => s.ScaleNumber))
                    {
                        OptionCollection.Add(
                            new ScaleOptionDataViewModel
                            {
                                Id = item.Id,
                                Name = item.ScaleName,
                                Value = item.ScaleNumber
                            });
                    }
                    ReadScaleVisibility = Visibility.Visible;
                    if (LastScaleSelected.Id != Guid.Empty)
                    {
                        // Assigning SelectedOption runs its setter, which loads settings, starts
                        // the live feed and may start a reading; an Id that is no longer listed
                        // yields null and disables OK and Read Scale.
                        SelectedOption =
                            OptionCollection.FirstOrDefault(s => s.Id == LastScaleSelected.Id);
                    }
                    else if ((LastScaleSelected.Id == Guid.Empty) && (OptionCollection.Count >= 1))
                    {
                        // With no earlier scale, the first listed scale (lowest ScaleNumber) is
                        // chosen.
                        SelectedOption =
                            OptionCollection.FirstOrDefault();
                    }
                }
                else
                {
                    // With no scale attached the weight is typed in, so no scale picker is shown.
                    OptionSelectionVisibility = Visibility.Hidden;
                    EnableKeypad = true;
                    AllowActions = true;
                    EnableOkButton = true;
                    EnableScaleReadButton = false;
                }
            }
            if ((ScaleStyle == ScaleStyle.Disposition_Deduction) || (ScaleStyle == ScaleStyle.Deduct_Dollar))
            {
                ScaleWeightDisplayVisibility = Visibility.Collapsed;
                DeductWeightDollarVisibility = Visibility.Visible;

                // Deduct reasons load on a worker and are added in the callback, after the final
                // NotifyChanged, so the view sees them through the collection's own change events;
                // a failed response leaves the list empty without a message. Each reason starts
                // with Value 0.00m.
                AsyncWorker.Execute(
                    () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                    {
                        UserDefined =
                            UserDefinedType
                                        .DeductReason
                    }),
                    response =>
                    {
                        if (response.Success)
                        {
                            foreach (UserDefinedListValueQuickInformation item in response.UserDefinedListValues)
                            {
                                OptionCollection.Add(new ScaleOptionDataViewModel
                                {
                                    Id = item.Id,
                                    Name = item.CodeValue,
                                    Value = 0.00m
                                });
                            }
                        }
                    },
                    this);
                ReadScaleVisibility = Visibility.Collapsed;
            }
            // Percent and weight deductions are typed values, so no option is picked and OK is
            // available at once.
            if ((ScaleStyle == ScaleStyle.Percent_Deduction) || (ScaleStyle == ScaleStyle.Deduct_Weight))
            {
                EnableOkButton = true;
                EnableScaleReadButton = false;
                OptionPrompt = ScaleStyle.ToString().Replace("_", " ");
                OptionSelectionVisibility = Visibility.Hidden;
                ReadScaleVisibility = Visibility.Collapsed;
            }
            if (ScaleStyle == ScaleStyle.Pre_Weigh)
            {
                EnableOkButton = true;
                EnableScaleReadButton = false;
                EnableKeypad = true;
                AllowActions = true;
                OptionPrompt = ScaleStyle.ToString().Replace("_", " ");
                ReadScaleVisibility = Visibility.Collapsed;
            }
            NotifyChanged("OptionCollection");
        }

        /// <summary>
        /// This method loads the scale information from computer settings based on the scale id
        /// </summary>
        /// <param name="id"></param>
        public void LoadScaleInformation(Guid id)
        {
            // Only weighing styles use attached scales; in any other style this method does
            // nothing.
            if ((ScaleStyle == ScaleStyle.Gross_Weight) ||
               (ScaleStyle == ScaleStyle.Tare_Weight) ||
                (ScaleStyle == ScaleStyle.Truck_weight) ||
                (ScaleStyle == ScaleStyle.Pre_Weigh))
            {
                ScaleData = ComputerSettings.ScaleDataList.FirstOrDefault(scales => scales.Id == id);
                // Pre_Weigh only sets ScaleData and keeps the keypad and serial settings as
                // LoadData left them.
                if ((ScaleData != null) && ScaleStyle != ScaleStyle.Pre_Weigh)
                {
                    if (ScaleStyle == ScaleStyle.Gross_Weight)
                    {
                        // The keypad is unlocked only when the manual-entry setting is 0; any
                        // other value keeps it locked until a reading or CancelRead changes it.
                        EnableKeypad = ScaleData.GrossWeightManualEntry == 0;
                    }
                    else if (ScaleStyle == ScaleStyle.Tare_Weight)
                    {
                        EnableKeypad = ScaleData.TareWeightManualEntry == 0;
                    }

                    // A scale that is not manual gets its serial and framing settings mapped onto
                    // this object, and DataStop is copied by name right after. A manual scale
                    // skips the mapping and is handled like a keyed entry, with the keypad and OK
                    // on and Read Scale off.
                    if (!ScaleData.IsManualScale)
                    {
                        Mapper.Map(ScaleData, this);
                        DataStop = ScaleData.DataStop;
                    }
                    else
                    {
                        EnableKeypad = true;
                        AllowActions = true;
                        EnableOkButton = true;
                        EnableScaleReadButton = false;
                    }
                    UnitsOfMeasure = ScaleData.UnitsOfMeasure;
                    UnitsOfMeasureId = ScaleData.UnitsOfMeasureId;
                }
                else if (ScaleData == null)
                {
                    // A scale Id with no matching entry in ComputerSettings leaves ScaleData null,
                    // and the user is told here.
                    MessageBoxHelper.Show("Could not find Computer Settings Attached Scale with Id for scale selected.");
                }
            }
        }

        #endregion

        #region Key and Scale Processing

        /// <summary>
        /// initializes command for left to right input
        /// </summary>
        /// <param name="o"></param>
        private void AppendKeyValue(object o)
        {
            // The read-only check comes before ClearWeight, so a locked keypad keeps the read
            // weight; any other key, valid or not, can trigger the one-shot clear before
            // validation.
            if (IsReadOnly)
            {
                return;
            }
            ClearWeight();
            var key = o as string;
            if (key == null)
            {
                return;
            }
            // The pattern is not anchored: a key passes if it contains a digit or a dot anywhere,
            // so "clear" or "<-" arriving here are dropped.
            if (!Regex.IsMatch(key, @"[0-9]|\."))
            {
                return;
            }
            // A second "." is ignored, e.g. "12.5" stays "12.5"; the dot is also ignored whenever
            // YardOptions.AllowDecimal is off.
            if (key.Equals("."))
            {
                if (CurrentWeight.Contains(".") || !YardOptions.AllowDecimal)
                {
                    return;
                }
            }
            AppendLeftToRightInput(key);
        }

        /// <summary>
        /// Appends the input to the current weight value from left to right
        /// </summary>
        /// <param name="key">Key Pressed on numpad</param>
        private void AppendLeftToRightInput(string key)
        {
            // For example, "12" plus key "3" gives "123", which SetTextValue writes back and
            // copies to a focused truck field.
            CurrentWeight += key;
            SetTextValue(CurrentWeight);
        }

        /// <summary>
        /// In truck mode the focused field gets the same text; with neither flag set, only
        /// CurrentWeight changes.
        /// </summary>
        private void SetTextValue(string value)
        {
            CurrentWeight = value;

            // set truck weights if applicable
            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                if (IsGrossWeightFocused) GrossWeight = value;
                if (IsTareWeightFocused) TareWeight = value;
            }
        }

        /// <summary>
        /// CurrentWeight and the focused truck field are trimmed separately, e.g. "125" becomes
        /// "12" in each; if their texts differ, they stay different.
        /// </summary>
        private void RemoveChar()
        {
            CurrentWeight = RemoveChar(CurrentWeight);

            // remove the char from the truck weights if applicable
            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                if (IsGrossWeightFocused) GrossWeight = RemoveChar(GrossWeight);
                if (IsTareWeightFocused) TareWeight = RemoveChar(TareWeight);
            }
        }

        /// <summary>
        /// Null or empty input gives an empty string instead of throwing.
        /// </summary>
        private string RemoveChar(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value.Remove(value.Length - 1);
            }
            return string.Empty;
        }

        /// <summary>
        /// Empties the text box and CurrentWeight, then re-arms the one-shot flag and calls
        /// ClearWeight; with a scale loaded, that runs SetScaleWeight with an empty reading and
        /// clears the flag again, so the next key appends.
        /// </summary>
        private void ClearString()
        {
            if (CurrentText != null)
            {
                // A keypad clear runs on a background worker, so the box is cleared on its own
                // thread.
                CurrentText.Dispatcher.Invoke(() => CurrentText.Text = string.Empty);
            }
            CurrentWeight = string.Empty;
            ClearTextBeforeEntry = true; //  reset clear flag
            ClearWeight();
        }

        /// <summary>
        /// Resets every weight, including the raw truck readings and the pending sum, before
        /// running the same one-shot clear as ClearString.
        /// </summary>
        private void ClearAll()
        {
            TareWeight = string.Empty;
            GrossWeight = string.Empty;
            CurrentWeight = string.Empty;
            WeightCollection.Clear();
            TotalWeight = 0;
            TempAdditionWeight = 0;
            TruckScaleGross = 0;
            TruckScaleTare = 0;
            ClearTextBeforeEntry = true; //  reset clear flag
            ClearWeight();
        }

        /// <summary>
        /// Parses the entry, may fire the camera, validates it and then adds it; returns false and
        /// adds nothing when the text does not parse. The camera step comes before validation, so
        /// it can fire even for an entry that is then rejected.
        /// </summary>
        private bool Plus(bool skipPic = false, bool okPressed = false)
        {
            decimal scaleWeight;
            scaleWeight = 0;
            decimal.TryParse(CurrentWeight, out scaleWeight);

            // The camera fires only when the entered weight differs from the last scale reading,
            // meaning the value was typed or changed. It records the total with this entry added.
            // skipPic lets OkExecution fire the camera itself later.
            if (scaleWeight != ScaleWeight)
            {
                if (!skipPic)
                {
                    // For example, with no reading (ScaleWeight 0), a typed "500" and TotalWeight
                    // 1000, the picture records "1500".
                    CallJpeggerCamera((TotalWeight + scaleWeight).ToString(), true);
                }
            }
            decimal res;
            res = 0;
            if (ScaleStyle != ScaleStyle.Truck_weight)
            {
                // Outside truck mode an empty entry counts as 0, while text such as "-" or "1.2.3"
                // fails and shows the message.
                if (!decimal.TryParse(String.IsNullOrEmpty(CurrentWeight) ? "0" : CurrentWeight, out res))
                {
                    MessageBoxHelper.Show("Please enter a number, text characters are not allowed");
                    return false;
                }
            }
            else
            {
                // In truck mode the value added comes from the focused gross or tare field, not
                // from CurrentWeight; a field is rejected only if it is non-empty and does not
                // parse.
                decimal grossweight;
                var grosspassvalidation = decimal.TryParse(GrossWeight, out grossweight);
                decimal tareweight;
                var tarepassvalidation = decimal.TryParse(TareWeight, out tareweight);

                if ((!grosspassvalidation && !String.IsNullOrEmpty(GrossWeight)) ||
                    (!tarepassvalidation && !String.IsNullOrEmpty(TareWeight)))
                {
                    MessageBoxHelper.Show("Please enter a number, text characters are not allowed");
                    return false;
                }
                // With neither field focused, res stays 0 and a zero entry is still added.
                if (IsGrossWeightFocused)
                {
                    res = grossweight;
                }
                if (IsTareWeightFocused)
                {
                    res = tareweight;
                }
            }
            AddTheWeightCollection(Convert.ToDecimal(res), okPressed);
            return true;
        }

        /// <summary>
        /// Adds the entry, sets both TotalWeight and TempAdditionWeight to the new sum, and resets
        /// the text to "0". In truck mode, a plain Plus leaves the focused field at "0" and carries
        /// the sum as TempAdditionWeight. For example, Plus with 20000 and then 15000 on gross
        /// gives [15000, 20000] and a pending sum of 35000; OK with 5000 typed then writes "40000"
        /// to GrossWeight and clears the pending sum.
        /// </summary>
        private void AddTheWeightCollection(decimal weightCollection, bool okPressed)
        {
            WeightCollection.Insert(0, weightCollection);
            TotalWeight = WeightCollection.Sum();
            TempAdditionWeight = WeightCollection.Sum();
            CurrentWeight = "0";
            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                if (IsGrossWeightFocused)
                {
                    // If we pressed OK, we calculate gross now
                    if (okPressed)
                    {
                        TempAdditionWeight = 0;
                        GrossWeight = TotalWeight.ToString();
                    }
                    else
                    {
                        GrossWeight = "0";
                    }
                }
                if (IsTareWeightFocused)
                {
                    // If we pressed OK, we calculate tare now
                    if (okPressed)
                    {
                        TempAdditionWeight = 0;
                        TareWeight = TotalWeight.ToString();
                    }
                    else
                    {
                        TareWeight = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Finishes the step: checks the scale choice, adds the current entry, closes the view and
        /// then writes the log and takes the picture. Those last steps run after Close and whether
        /// or not Plus succeeded.
        /// </summary>
        private void OkExecution()
        {
            decimal currentweight;
            currentweight = 0;
            // Parsed before Plus sets CurrentWeight to "0", so the camera check below compares the
            // value the user confirmed, not "0".
            decimal.TryParse(CurrentWeight, out currentweight);

            if ((SelectedOption == null) || (SelectedOption.Id == Guid.Empty))
            {
                // A scale is required only when the scale picker is visible; keyed-in modes go on
                // without one.
                if (OptionSelectionVisibility == Visibility.Visible)
                {
                    MessageBoxHelper.Show("Please select a scale");
                    return;
                }
            }

            // Compare the gross/tare scale to see if there's a switch
            if (ScaleStyle == ScaleStyle.Gross_Weight || ScaleStyle == ScaleStyle.Tare_Weight)
            {
                if (LastScaleSelected.Id != Guid.Empty && LastScaleSelected.Id != SelectedOption.Id)
                {
                    StatusMessageHelper.Show("Warning, a different scale was selected between Gross & Tare", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Attention);
                }
            }

            // The camera is skipped inside Plus because the step below fires it once with the
            // final total.
            if (Plus(true, true))
            {
                // for short scale only. if a scale has only one entry. it will warn user but it will allow her. still to select the other scale for tare
                if (ScaleData != null && ScaleData.IsShortScale == true && WeightCollection.Count < 2)
                {
                    MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScaleTareScaleNotSelected).Text,
                                          callback: result =>
                                          {
                                              if (result.ModelMessageBox.Result == MessageBoxResults.No)
                                              {
                                                  Close();
                                              }
                                          }
                        , buttons: MessageBoxButtons.YesNoCancel, icon: MessageBoxImages.Warning);
                }
                else
                {
                    Close();
                }
            }
            if ((ScaleStyle == ScaleStyle.Gross_Weight) || (ScaleStyle == ScaleStyle.Tare_Weight) || (ScaleStyle == ScaleStyle.Truck_weight) || (ScaleStyle == ScaleStyle.Pre_Weigh))
            {
                // The log is written only when a reference was given; UpdateScaleLogImplementation
                // and the truck variant also require the reference type.
                if (_referenceId != null)
                {
                    UpdateScaleLog();
                }
                try
                {
                    if (ScaleData == null)
                    {
                        return;
                    }

                    // A picture needs scale data, a ticket and a camera name; the checks after
                    // this skip it when the ticket's table is one the computer settings do not
                    // allow pictures for.
                    if ((TicketData == null) || (ScaleData.CameraName == string.Empty))
                    {
                        return;
                    }
                    
                    // check acl
                    if (TicketData.Table.ToLowerInvariant() == "images" && !ComputerSettings.AllowBuyPictureAccess)
                    {
                        return;
                    }
                    if (TicketData.Table.ToLowerInvariant() == "invtags" && !ComputerSettings.AllowTagPictureAccess)
                    {
                        return;
                    }
                    if (TicketData.Table.ToLowerInvariant() == "shipments" && !ComputerSettings.AllowSellPictureAccess)
                    {
                        return;
                    }

                    // Fires only when the confirmed value differs from the last reading. For
                    // example, a reading of 12000 confirmed unchanged takes no picture here, since
                    // ReadWeight already took one; typing 12500 takes one with the total.
                    if (currentweight != ScaleWeight)
                    {
                        CallJpeggerCamera(TotalWeight.ToString(), true);
                    }
                    
                }
                catch (Exception)
                {
                    // Any exception thrown while taking the picture becomes a connection-failure
                    // notification; errors in Plus or in the log step are not caught here.
                    Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GeneralScaleJpeggerConnectFailure).Text);
                }
            }
        }

        private void CallJpeggerCamera(string weight, bool isManual)
        {
            // Without scale or ticket data there is no camera or ticket to file the picture under.
            if (ScaleData == null || TicketData == null || ScaleData.CameraName == string.Empty)
            {
                return;
            }
            // The event code is the style name plus the scale name, e.g. "Gross_Weight(" +
            // ScaleName + ")"; in truck mode it is "Truck_Gross" when gross is focused and
            // "Truck_Tare" otherwise.
            var eventCode = ScaleStyle.ToString();
            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                eventCode = IsGrossWeightFocused ? "Truck_Gross" : "Truck_Tare";
            }

            var jpeggerInformation = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = TicketData.Table,
                CameraName = ScaleData.CameraName,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = TicketData.NumberPrefix + TicketData.TicketNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = eventCode + "(" + ScaleName + ")",
                CustomerName = TicketData.CompanyName,
                CommodityName = TicketData.CommodityName,
                Weight = weight,
                IsManual = isManual ? 1 : 0,
                ContainerNumber = TicketData.ContainerNumber,
                BookingNumber = TicketData.BookingNumber

            };

            // Only these styles send the ticket's tare sequence number; the others leave the
            // property unset.
            if (ScaleStyle == ScaleStyle.Gross_Weight || ScaleStyle == ScaleStyle.Tare_Weight ||
                ScaleStyle == ScaleStyle.Deduct_Dollar)
            {
                jpeggerInformation.TareSequenceNumber = TicketData.TareSequenceNumber;
            }
            // A failed capture only shows a message; execution continues, and OnPostCameraFire is
            // still raised.
            if (!Jpegger.JpeggerCamera(jpeggerInformation))
            {
                MessageBoxHelper.Show("Failure in Jpegger Campera Capture. Please Check Jpegger Connection");
            }

            if (OnPostCameraFire != null)
            {
                OnPostCameraFire(this, new ValueArgs<JpeggerCameraCaptureInformation>() { Value = jpeggerInformation });
            }

        }
        /// <summary>
        /// Set from ScaleParameters; receives the capture details after every attempted picture,
        /// whether it succeeded or not.
        /// </summary>
        public EventHandler<ValueArgs<JpeggerCameraCaptureInformation>> OnPostCameraFire { get; set; }
        /// <summary>
        /// Truck weighing writes two log entries, gross first and then tare, each under its own
        /// style; other styles write one.
        /// </summary>
        private void UpdateScaleLog()
        {
            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                UpdateScaleLogImplementationTruck(TruckScaleGross, ScaleStyle.Truck_Gross);
                UpdateScaleLogImplementationTruck(TruckScaleTare, ScaleStyle.Truck_Tare);
                return;
            }
            UpdateScaleLogImplementation();
        }

        /// <summary>
        /// The same null-to-default handling as the deduct-reason lookup, so the callbacks can read
        /// Success directly.
        /// </summary>
        static SaveScaleWeightLogResponse SaveScaleWeightLog(SaveScaleWeightLogRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveScaleWeightLog(request)) as SaveScaleWeightLogResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveScaleWeightLogResponse>();
        }

        /// <summary>
        /// Writes the result to scale weight log table
        /// </summary>
        void UpdateScaleLogImplementation()
        {
            // Both reference fields come from a constructor; without both, nothing is logged.
            if (_referenceId == null || _referenceType == null)
            {
                return;
            }

            // The logged weight falls back to the raw reading only when nothing was summed, e.g.
            // reading 12000 with TotalWeight 0 logs 12000; with TotalWeight 12500 it logs 12500.
            var logInfo = new ScaleWeightLogInformation
            {
                ReferenceId = _referenceId.Value,
                UserId = FenlaRaPrincipal.CurrentUserId,
                ScaleId = ScaleData.Id,
                ReferenceType = (int)_referenceType.Value,
                ScaleStyle = (int)ScaleStyle,
                ScaleWeight = ScaleWeight,
                Weight = ((ScaleWeight != 0) && (TotalWeight == 0)) ? ScaleWeight : TotalWeight,
                YardId = YardOptions.YardId,

            };
            // The save runs on a worker after the dialog may already have closed; only a failure
            // is shown, as an error box.
            AsyncWorker.Execute(() =>
            {
                return
                 SaveScaleWeightLog(
                     new SaveScaleWeightLogRequest()
                     {
                         Log = logInfo
                     });
            }, (response) =>
                 {
                     if (!response.Success)
                     {
                         MessageBoxHelper.ShowError(response.FailureInformation);
                     }
                 });
        }

        void UpdateScaleLogImplementationTruck(decimal truckscaleweight, ScaleStyle scalestyle)
        {
            if (_referenceId == null || _referenceType == null)
            {
                return;
            }
            decimal grossweight;
            decimal tareweight;

            decimal.TryParse(GrossWeight, out grossweight);
            decimal.TryParse(TareWeight, out tareweight);
            decimal scaleweight;

            // The raw truck reading is used only when the field is empty or zero, e.g.
            // TruckScaleGross 40000 with GrossWeight "0" logs 40000, while a typed "41000" logs
            // 41000; ScaleWeight always keeps the raw reading.
            if (scalestyle == ScaleStyle.Truck_Gross)
            {
                scaleweight = (truckscaleweight != 0) && (grossweight == 0) ? truckscaleweight : grossweight;
            }
            else
            {
                scaleweight = (truckscaleweight != 0) && (tareweight == 0) ? truckscaleweight : tareweight;
            }

            var logInfo = new ScaleWeightLogInformation
            {
                ReferenceId = _referenceId.Value,
                UserId = FenlaRaPrincipal.CurrentUserId,
                ScaleId = ScaleData.Id,
                ReferenceType = (int)_referenceType.Value,
                ScaleStyle = (int)scalestyle,
                ScaleWeight = truckscaleweight,
                Weight = scaleweight,
                YardId = YardOptions.YardId,
            };
            AsyncWorker.Execute(() =>
            {
                return
                 SaveScaleWeightLog(
                     new SaveScaleWeightLogRequest()
                     {
                         Log = logInfo
                     });
            }, (response) =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        #endregion

        #region Read Scale

        private void ReadScale()
        {
            // The default option has no name, so this stops a reading before any scale is chosen.
            if (string.IsNullOrEmpty(SelectedOption.Name))
            {
                MessageBoxHelper.Show("Please select a scale first");
                return;
            }
            _cancelRead = false;
            // Buttons and keypad are locked for the reading; SetScaleWeight or CancelRead unlocks
            // them again.
            AllowActions = false;
            EnableKeypad = false;
            ReadWeight();
        }

        private bool _cancelRead;
       
        /// <summary>
        /// Cancels the manual read implementation and allow manual key input
        /// </summary>
        public void CancelRead()
        {
            // Restores the button caption and actions; for Gross_Weight and Tare_Weight the keypad
            // is unlocked only when the manual-entry setting is 1 or 2, otherwise it stays as
            // ReadScale left it. ScaleData is read for those two styles.
            ReadScaleCmd.Caption = "Read Scale";
            AllowActions = true;
            if (ScaleStyle == ScaleStyle.Gross_Weight)
            {
                switch (ScaleData.GrossWeightManualEntry)
                {
                    case 1:
                        EnableKeypad = true;
                        break;
                    case 2:
                        EnableKeypad = true;
                        break;
                }
            }
            else if (ScaleStyle == ScaleStyle.Tare_Weight)
            {
                switch (ScaleData.TareWeightManualEntry)
                {
                    case 1:
                        EnableKeypad = true;
                        break;
                    case 2:
                        EnableKeypad = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Read-scale implementation
        /// </summary>
        public void ReadWeight()
        {
            // Clears the text and marks the reading as active before the worker starts, so an OK
            // press during the serial read is deferred. On success the reading is applied and a
            // picture is taken with IsManual 0; on failure a status warning is shown.
            CurrentWeight = "";
            var stableWeight = new List<string>();
            IsReadingScale = true;
            AsyncWorker.Execute
            (
                () => GetScaleWeight(new GetScaleWeightRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        SetScaleWeight(response);
                        CallJpeggerCamera(CurrentWeight, false);
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, CODE.Framework.Wpf.Mvvm.ApplicationStatus.Warning);
                        stableWeight.Add(response.ScaleWeight);
                        // Check the Gross and Tare weight manual entry here
                        if ((ScaleStyle == ScaleStyle.Gross_Weight && ScaleData.GrossWeightManualEntry == 2) ||
                            (ScaleStyle == ScaleStyle.Tare_Weight && ScaleData.TareWeightManualEntry == 2) ||
                            (ScaleStyle == ScaleStyle.Gross_Weight && ScaleData.GrossWeightManualEntry == 0) ||
                            (ScaleStyle == ScaleStyle.Tare_Weight && ScaleData.TareWeightManualEntry == 0) ||
                            (ScaleStyle == ScaleStyle.Gross_Weight && ScaleData.GrossWeightManualEntry == 1) ||
                            (ScaleStyle == ScaleStyle.Tare_Weight && ScaleData.TareWeightManualEntry == 1))
                        {
                            EnableKeypad = true;
                        }

                        if (stableWeight.Count(item => item == string.Empty) > 5)
                        {
                            CancelRead();
                        }
                        else if (string.IsNullOrEmpty(response.ScaleWeight))
                        {
                            CancelRead();
                        }
                    }

                    // With data logging on, the characters received are shown in the debugger
                    // view, for good and failed reads alike.
                    if (DataLogging)
                    {
                        OpenScaleDebugger(response.DebugRead);
                    }

                    // The flag is cleared before the pending OK runs, so OkExecution sees the
                    // weight just applied.
                    IsReadingScale = false;
                    if (IsOkPending)
                    {
                        IsOkPending = false;
                        OkExecution();
                    }

                    NotifyChanged("CurrentWeight");

                });
        }

        /// <summary>
        /// Raw truck readings saved by SetScaleWeight for the focused field; UpdateScaleLog logs
        /// them next to the final gross and tare, and ClearAll resets them.
        /// </summary>
        public decimal TruckScaleGross;
        public decimal TruckScaleTare;

        /// <summary>
        /// Applies a reading or an empty clear to the text, the truck fields and the keypad lock;
        /// it does nothing without ScaleData.
        /// </summary>
        void SetScaleWeight(GetScaleWeightResponse response)
        {
            if (ScaleData == null)
            {
                return;
            }
            
            CurrentWeight = response.ScaleWeight;

            // Validate the weight
            if ((!Decimal.TryParse(response.ScaleWeight, out ScaleWeight)) && (response.ScaleWeight != string.Empty) ||
                (ScaleWeight < 0))
            {
                MessageBoxHelper.ShowError("Weight is not valid", "Error");
                AllowActions = true;
                return;
            }

            if (ScaleStyle == ScaleStyle.Truck_weight)
            {
                // An empty reading becomes "0" in the focused truck field and in its raw reading.
                var weight = string.IsNullOrEmpty(CurrentWeight) ? "0" : CurrentWeight;
                if (IsGrossWeightFocused)
                {
                    GrossWeight = weight;
                    decimal.TryParse(weight, out TruckScaleGross);
                }
                if (IsTareWeightFocused)
                {
                    TareWeight = weight;
                    decimal.TryParse(weight, out TruckScaleTare);
                }
            }
            else
            {
                if (ScaleStyle == ScaleStyle.Gross_Weight)
                {
                    // Settings 0 and 1 unlock the keypad after a reading; setting 3 unlocks it
                    // only for a zero reading, e.g. 0 unlocks it and 1500 keeps it locked; other
                    // values leave it as it is.
                    switch (ScaleData.GrossWeightManualEntry)
                    {
                        case 0:
                            EnableKeypad = true;
                            break;
                        case 1:
                            EnableKeypad = true;
                            break;
                        case 3:
                            if (ScaleWeight.Equals(0m))
                            {
                                EnableKeypad = true;
                            }
                            break;
                    }
                }
                else if (ScaleStyle == ScaleStyle.Tare_Weight)
                {
                    switch (ScaleData.TareWeightManualEntry)
                    {
                        case 0:
                            EnableKeypad = true;
                            break;
                        case 1:
                            EnableKeypad = true;
                            break;
                        case 3:
                            if (ScaleWeight.Equals(0m))
                            {
                                EnableKeypad = true;
                            }
                            break;
                    }
                }
            }
            NotifyChanged("TruckLoadNetWeight");

            // This turns the buttons back on after ReadScale turned them off, as the invalid-weight
            // return above does.
            AllowActions = true;
        }
        #endregion

        #region ScaleDebugging

        /// <summary>
        /// Updates the debug data array from the virtual keyboad response
        /// </summary>
        /// <param name="scaleDebugInformation">Scale Debug Information</param>
        private void OpenScaleDebugger(IEnumerable<ScaleDebugInformation> scaleDebugInformation)
        {
            // Rebuilds DebugArray from the service data and opens the ScaleDebugger view; the
            // anonymous member name debugArray matches the debug constructor's parameter name.
            DebugArray.Clear();
            foreach (var item in scaleDebugInformation)
            {
                DebugArray.Add(new DebugDataViewModel
                {
                    Character = item.Character,
                    Position = item.Position,
                    AscChar = item.AsciiCharacter,
                    WeightString = item.WeightString
                });
            }

            Controller.Action("VirtualKeyboard", "ScaleDebugger",
                              new { debugArray = DebugArray });
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Positions are 1-based, so each is reduced by one before indexing. A frame with the wrong
        /// units, mode or motion character throws ArgumentException, and a frame too short for a
        /// position throws ArgumentOutOfRangeException; GetScaleWeight turns both into a failed
        /// response.
        /// </summary>
        private string FormatWeight(List<int> charlist)
        {

            var unitposition = UnitsPosition - 1;
            var modeposition = ModePosition - 1;
            var motionposition = MotionPosition - 1;
            var formattedWeight = new StringBuilder();
            if (charlist[unitposition] != LbUnitsChar)
            {
                throw new ArgumentException("Incorrect Unit of Measure character.");
            }
            if (charlist[modeposition] != GrossModeChar)
            {
                throw new ArgumentException("Incorrect Gross Mode Character.");
            }
            if (charlist[motionposition] != NoMotionChar)
            {
                throw new ArgumentException("Incorrect Motion Character.");
            }

            // Takes positions WeightBeginPosition through WeightEndPosition inclusive, e.g. 2 and
            // 8 give GetRange(1, 7), seven characters.
            foreach (var item in charlist.GetRange(WeightBeginPosition - 1, WeightEndPosition + 1 - WeightBeginPosition))
            {
                formattedWeight.Append(Convert.ToChar(item));
            }

            // Padding is trimmed, e.g. "   1250" becomes "1250".
            return (formattedWeight.ToString()).Trim();

        }

        #endregion

        #region ScaleBufferImplementation

        /// <summary>
        /// Virtual Keyboard Service - to extract Scale weight
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetScaleWeightResponse GetScaleWeight(GetScaleWeightRequest request)
        {
            // The response is created outside the try block so that the failure responses in the
            // catch blocks can return the debug characters read so far.
            var response = new GetScaleWeightResponse();
            try
            {
                // A missing parity raises ArgumentException, which the general catch logs and
                // reports as a failed reading.
                if (ScaleData.ScaleParity == null)
                {
                    throw new ArgumentException("Invalid scale parity.");
                }
                // The port name is "COM" plus the configured number, e.g. 3 gives "COM3"; the
                // stored parity number is cast to System.IO.Ports.Parity, where 0 is None, 1 Odd
                // and 2 Even.
                var comDefinition = new ComDefinition
                {
                    BaudRate = ScaleData.BaudRate,
                    DataBits = DataBits,
                    StopBits = (System.IO.Ports.StopBits)StopBits,
                    Parity = (Parity)ScaleData.ScaleParity.Value,
                    PortName = "COM" + ScaleData.CommPort
                };

                // The using block disposes the port on every exit, including the returns and
                // exceptions below.
                using (SerialPort comPort = ComObject.InitializeCom(comDefinition))
                {
                    comPort.Open();
                    var charList = new List<int>();

                    var charCount = 0;
                    var readcount = 0;
                    string previousweight = string.Empty;
                    bool isreadSuccess = false;
                    // Characters are read one at a time until a start-of-text code arrives; each
                    // character skipped on the way counts toward MaxCharToRead, so a stream with
                    // no frame fails after that many characters.
                    while (charCount < MaxCharToRead)
                    {

                        var formattedchar = new StringBuilder();
                        var c = comPort.ReadChar();
                        if (DataLogging)
                        {
                            response.DebugRead.Add(new ScaleDebugInformation
                            {
                                Character = c,
                                Position = 0,
                                AsciiCharacter = Convert.ToChar(c).ToString(),
                                WeightString = ""
                            });
                        }

                        if (c == StartOfText)
                        {
                            // Collects one frame, starting with its start-of-text code, into
                            // charList; ordinary characters count toward the limit, and
                            // start-of-text codes do not.
                            while (charCount < MaxCharToRead)
                            {
                                charList.Add(c);
                                if (DataLogging)
                                {
                                    response.DebugRead.Add(new ScaleDebugInformation
                                    {
                                        Character = c,
                                        Position = charList.Count,
                                        AsciiCharacter = Convert.ToChar(c).ToString(),
                                        WeightString =
                                            formattedchar.Append(Convert.ToChar(c)).ToString()
                                    });
                                }
                                c = comPort.ReadChar();

                                // A new start-of-text char closes the frame in charList. charList
                                // is cleared after each frame, so the next frame starts at its
                                // own start-of-text char. Only charCount limits this inner loop.
                                if (c == StartOfText)
                                {
                                    var weight = FormatWeight(charList);
                                    charList.Clear();
                                    // Counts consecutive equal frames. With NumberOfMatchingRead
                                    // 2, frames "1250", "1250", "1250" give counts 0, 1, 2, so the
                                    // third frame succeeds; a different weight resets the count to
                                    // 0, and a setting of 0 accepts the first frame.
                                    readcount = weight == previousweight ? readcount + 1 : 0;

                                    if (readcount >= ScaleData.NumberOfMatchingRead)
                                    {
                                        // Raising charCount to the limit ends both loops at once.
                                        charCount = MaxCharToRead;
                                        isreadSuccess = true;
                                    }

                                    previousweight = weight;
                                }
                                else
                                {
                                    charCount++;
                                }
                            }
                        }
                        else
                        {
                            charCount++;
                        }
                    }
                    // The reported weight is the last matching frame; without enough matches the
                    // response fails, even if earlier frames parsed.
                    if (isreadSuccess)
                    {
                        response.ScaleWeight = previousweight;
                        response.Success = true;
                    }
                    else
                    {
                        response.Success = false;
                        response.FailureInformation = "Max Number of Characters Met Without a Good Read";
                    }
                    return response;

                }
            }
            catch (ComException exception)
            {
                // Port errors keep their own message as the failure text.
                return new GetScaleWeightResponse
                {
                    Success = false,
                    FailureInformation = exception.Message,
                    DebugRead = response.DebugRead
                };
            }
            catch (System.Exception exception)
            {

                // Any other error, including framing exceptions from FormatWeight, is logged and
                // wrapped with a prefix.
                LoggingMediator.Log(exception, LogEventType.Exception);
                return new GetScaleWeightResponse
                {
                    Success = false,
                    FailureInformation = string.Format("Unable to obtain a valid reading from scale. Error: {0}",
                                                       exception.Message),
                    DebugRead = response.DebugRead
                };
            }
        }

        #endregion

        #region KeyDown

        public System.Windows.Input.ICommand KeyDownCommand { get; set; }

        public System.Windows.Input.ICommand KeyUpCommand { get; set; }

        /// <summary>
        /// One-shot flag read by ClearWeight: when it is true and a scale is loaded, the next key
        /// press wipes the shown weight and clears the flag. Initialize, ClearString and ClearAll
        /// set it again.
        /// </summary>
        public bool ClearTextBeforeEntry { get; set; }

        #endregion

        #region FocusedTextBoxCommands

        /// <summary>
        /// Bound to the gross and tare boxes; besides switching focus, they fold any pending truck
        /// sum into the field that is losing focus.
        /// </summary>
        public ICommand SetIsGrossFocusedCommand { get; set; }
        public ICommand SetIsTareFocusedCommand { get; set; }

        #endregion

        #region DebugMembers

        /// <summary>
        /// Filled by the debug constructor or by OpenScaleDebugger, which clears it before each
        /// refill.
        /// </summary>
        private ObservableCollection<DebugDataViewModel> _debugarray = new ObservableCollection<DebugDataViewModel>();

        #endregion
    }
}
