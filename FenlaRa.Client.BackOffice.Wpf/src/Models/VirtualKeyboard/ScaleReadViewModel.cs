/*
 * Reads a weight from a serial-port scale and shows it in a WPF view. The constructor fetches one
 * attached scale's settings from the back office service, maps them onto this view model and
 * applies them to a shared SerialPort. Read Scale starts a background poll that every half second
 * reads one framed message from the port, cuts the weight out at configured positions and hands it
 * back to the display, with optional per-character debug rows. _cancelRead and _processId tie the
 * Read Scale toggle, the Stop Read action and the close handler to that same poll.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>Scale Read view model</summary>
    public class ScaleReadViewModel : ViewModel
    {
        Guid _processId = Guid.NewGuid();
        /// <summary>
        /// True while a poll started by ReadWeight is running, which is how ReadWeight decides
        /// between starting and stopping.
        /// </summary>
        bool _cancelRead;
        int _parity;

        // A read that gets no character within a second throws a TimeoutException, so a silent
        // scale ends the poll instead of blocking it.
        SerialPort comPort = new SerialPort { ReadTimeout = 1000 };

        int _baudRate = 9600;
        int _commPort = 2;
        int _dataBits = 8;
        string _portName = "COM2";
        int _stopBits = 1;

        /// <summary>Initializes a new instance of the ScaleReadViewModel class</summary>
        public ScaleReadViewModel()
        {
            // The scale record to load is fixed here. Its settings arrive asynchronously, so
            // comPort keeps its initial settings until the load callback runs.
            var id = Guid.Parse("3596d601-dbb2-4fe4-9260-b5a30796de88");

            LoadScaleInformation(id);

            ScaleWeightDisplay = string.Empty;


            // Pressing Read Scale while a poll is already running stops that poll, because
            // ReadWeight toggles on _cancelRead.
            Actions.Add(new ViewAction("Read Scale",
                                  action => ReadWeight()
                                  , iconPath: "CODE.Framework-Icon-Trim"));

            Actions.Add(new ViewAction("Stop Read",
                        action => StopRead()
                        , iconPath: "CODE.Framework-Icon-No"));

            Actions.Add(new CloseCurrentViewAction(this));

            // Closing the view ends the poll and releases the port, which stays open between polls
            // when OpenClose is off.
            Closed += (sender, args) =>
            {
                StopRead();
                comPort.Close();
            };
        }

        #region Model properties
        /// <summary>
        /// The cancel process
        /// </summary>
        private bool CancelRead
        {
            get { return _cancelRead; }
            set
            {
                _cancelRead = value;
                NotifyChanged("CancelRead");
            }
        }

        /// <summary>
        /// The scale weight that will be displayed on the screen
        /// </summary>
        public string ScaleWeightDisplay { get; set; }

        /// <summary>
        /// The string array holding each character that is read from the scale with all the debug information about the read
        /// </summary>
        ObservableCollection<DebugDataViewModel> _debugarray = new ObservableCollection<DebugDataViewModel>();
        public ObservableCollection<DebugDataViewModel> DebugArray
        {
            get { return _debugarray; }
            set
            {
                _debugarray = value;
                NotifyChanged("DebugArray");
            }
        }
        #endregion

        #region Scale properties
        /// <summary>Identifier</summary>
        public Guid Id { get; set; }

        /// <summary>SettingsId</summary>
        public Guid SettingsId { get; set; }

        /// <summary>The id of the alias that represents the parent and child scales of a group</summary>
        public int ScaleNumber { get; set; }

        /// <summary>The scale display number</summary>
        public string ScaleId { get; set; }

        /// <summary>MakeTypeId</summary>
        public Guid MakeTypeId { get; set; }

        /// <summary>Model</summary>
        public string Model { get; set; }

        /// <summary>LastChanged</summary>
        public DateTime LastChanged { get; set; }

        /// <summary>ChangedBy</summary>
        public string ChangedBy { get; set; }

        /// <summary>UnitIncrement</summary>
        public double UnitIncrement { get; set; }

        /// <summary>CommPort</summary>
        public int CommPort { get; set; }

        /// <summary>BaudRate</summary>
        public int BaudRate { get; set; }

        /// <summary>Data bits and Stop bits as a string split by "/" </summary>
        public string DataStop { get; set; }


        /// <summary>DataBits</summary>
        public int DataBits { get { return Convert.ToInt32(DataStop.Split('/')[0]); } }

        /// <summary>StopBits</summary>
        public int StopBits { get { return Convert.ToInt32(DataStop.Split('/')[1]); } }

        /// <summary>ScaleParity</summary>
        public int ScaleParity { get; set; }

        /// <summary>BufferSize</summary>
        public int BufferSize { get; set; }

        /// <summary>WeightBeginPosition</summary>
        public int WeightBeginPosition { get; set; }

        /// <summary>WeightEndPostiion</summary>
        public int WeightEndPosition { get; set; }

        /// <summary>MotionPosition</summary>
        public int MotionPosition { get; set; }

        /// <summary>UnitsPosition</summary>
        public int UnitsPosition { get; set; }

        /// <summary>ModePosition</summary>
        public int ModePosition { get; set; }

        /// <summary>StartOfText</summary>
        public int StartOfText { get; set; }

        /// <summary>NoMotionChar</summary>
        public int NoMotionChar { get; set; }

        /// <summary>LbUnitsChar</summary>
        public int LbUnitsChar { get; set; }

        /// <summary>GrossModeChar</summary>
        public int GrossModeChar { get; set; }

        /// <summary>MaxCharToRead</summary>
        public int MaxCharToRead { get; set; }

        /// <summary>NumberOfMatchingRead</summary>
        public int NumberOfMatchingRead { get; set; }

        /// <summary>ScaleName</summary>
        public string ScaleName { get; set; }

        /// <summary>ManualGrossWeightId</summary>
        public Guid ManualGrossWeightId { get; set; }

        /// <summary>ManualTareWeightId</summary>
        public Guid ManualTareWeightId { get; set; }

        /// <summary>OpenClose</summary>
        public bool OpenClose { get; set; }

        /// <summary>DataLogging</summary>
        public bool DataLogging { get; set; }

        /// <summary>CameraName</summary>
        public string CameraName { get; set; }

        /// <summary>
        /// Stop the read
        /// </summary>
        private void StopRead()
        {
            // Clearing the flag lets the next Read Scale start a new poll instead of being taken
            // as a stop. The id is the same one ReadWeight registers its poll under.
            _cancelRead = false;
            AsyncWorker.StopContinuousProcess(_processId);
        }

        #endregion

        #region Service call
        /// <summary>
        /// Make the service Call to the get attached scale
        /// </summary>
        private static GetAttachedScaleResponse GetAttachedScale(GetAttachedScaleRequest request)
        {
            // The as-cast yields null both for a null result and for a result of another type. In
            // either case the response built by PopulateNullResponse is returned instead.
            var scaleAvailableResponse = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAttachedScale(request)) as GetAttachedScaleResponse;
            if (scaleAvailableResponse == null)
                scaleAvailableResponse = ServiceHelper.PopulateNullResponse<GetAttachedScaleResponse>();

            return scaleAvailableResponse;
        }
        #endregion

        #region Load Data
        /// <summary>
        /// Load the Scale
        /// </summary>
        /// <param name="id">The id of the record to be loaded</param>
        public void LoadScaleInformation(Guid id)
        {
            // The service call is the worker's operation, and the lambda below handles its
            // response.
            AsyncWorker.Execute(
                () => GetAttachedScale(new GetAttachedScaleRequest { Id = id }),
                response =>
                {
                    if (response.Success)
                    {
                        // Copies the attached scale's values onto this view model's properties,
                        // including DataStop, which DataBits and StopBits parse.
                        Mapper.Map(response.AttachedScale, this);
                        // These settings take effect on the next Open. A port that is already open
                        // is closed first, so the next poll reopens it with these settings.
                        if (comPort.IsOpen)
                            comPort.Close();
                        comPort.BaudRate = BaudRate;
                        // DataBits and StopBits split DataStop on '/', so "8/1" gives 8 data bits
                        // and 1 stop bit. DataStop must hold two integers in that form, or the
                        // parse throws here.
                        comPort.DataBits = DataBits;
                        // The stored integers are cast straight to enum values. A StopBits of 1
                        // becomes StopBits.One, a ScaleParity of 0 becomes Parity.None, and 2
                        // becomes Parity.Even.
                        comPort.StopBits = (StopBits)StopBits;
                        comPort.Parity = (Parity)ScaleParity;
                        // A CommPort of 2 gives "COM2".
                        comPort.PortName = "COM" + CommPort;
                    }
                    else
                    {
                        FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }
        #endregion

        #region Read Weight
        /// <summary>This will querry the scale for the weight</summary>
        public GetScaleWeightResponse GetScaleWeight(GetScaleWeightRequest request)
        {
            // Any exception in the read lands in the catch below and comes back as a failed
            // response. That covers a failed Open, a bad setting and a ReadChar timeout.
            try
            {
                GetScaleWeightResponse response = new GetScaleWeightResponse();

                //Open the port
                if (!comPort.IsOpen)
                    comPort.Open();

                comPort.RtsEnable = true;

                if (comPort.ReadBufferSize > 0)
                {
                    // Drops bytes that arrived since the last poll, so the frame read below comes
                    // from fresh data.
                    comPort.DiscardInBuffer();
                }

                // Holds one frame: the StartOfText character at index 0, then the characters after
                // it, up to but not including the next StartOfText.
                List<int> digitsoutput = new List<int>();

                // loop counts the characters read, up to MaxCharToRead. When a frame ends, the
                // inner loops set loop to MaxCharToRead, so the for's ++loop then exits. With
                // MaxCharToRead at 0, nothing is read and the frame stays empty.
                for (int loop = 0; loop < MaxCharToRead; ++loop)
                {

                    int incomingNumber;

                    if (DataLogging == true)
                    {
                        // When logging, this while does all the reading, so the for body runs only
                        // once.
                        while (loop < MaxCharToRead)
                        {
                            incomingNumber = comPort.ReadChar();

                            StringBuilder strIncoming = new StringBuilder();

                            // Each raw character is logged with position 0 and empty text. This
                            // includes the StartOfText that opens a frame, which is logged a
                            // second time below as frame position 0.
                            response.DebugRead.Add(new ScaleDebugInformation()
                            {
                                Character = incomingNumber,
                                Position = 0,
                                AsciiCharacter = string.Empty,
                                WeightString = string.Empty
                            });

                            if (incomingNumber == StartOfText)
                            {
                                while (loop < MaxCharToRead)
                                {
                                    digitsoutput.Add(incomingNumber);

                                    // Position is the character's index in the frame. WeightString
                                    // is the frame text read so far, so the third entry holds the
                                    // first three characters.
                                    response.DebugRead.Add(new ScaleDebugInformation()
                                    {
                                        Character = incomingNumber,
                                        Position = digitsoutput.Count - 1,
                                        AsciiCharacter = Convert.ToChar(incomingNumber).ToString(),
                                        WeightString = strIncoming.Append(Convert.ToChar(incomingNumber)).ToString()
                                    });
                                    // The character read when the loop runs out is never added. A
                                    // second StartOfText ends the frame and is itself dropped.
                                    incomingNumber = comPort.ReadChar();
                                    if (incomingNumber == StartOfText)
                                        loop = MaxCharToRead;
                                    else
                                        loop++;
                                }
                            }
                            else
                                loop++;
                        }
                    }
                    else
                    {
                        incomingNumber = comPort.ReadChar();

                        // Example with MaxCharToRead 20 and input "x STX a b c STX". The x counts
                        // as loop 0. The STX at loop 1 starts the frame, and a, b and c raise loop
                        // to 4. The second STX sets loop to 20, leaving the frame [STX, a, b, c].
                        if (incomingNumber == StartOfText)
                        {
                            while (loop < MaxCharToRead)
                            {
                                digitsoutput.Add(incomingNumber);
                                incomingNumber = comPort.ReadChar();
                                if (incomingNumber == StartOfText)
                                    loop = MaxCharToRead;
                                else
                                    loop++;
                            }
                        }
                    }
                }

            

                // With OpenClose set, the port is closed after each successful read. Otherwise it
                // stays open for the next poll until the view closes or a settings reload closes
                // it.
                if (OpenClose)
                    comPort.Close();

                // FormatWeight returns message text for a frame that fails its checks, yet Success
                // is still set true. That text then reaches the display the same way a weight
                // does.
                response.ScaleWeight = FormatWeight(digitsoutput);
                response.Success = true;

                return response;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
                return new GetScaleWeightResponse { Success = false, FailureInformation = "Error reading Scale Weight" };
            }
        }

        /// <summary>
        /// This will format the weight and move decimal place based on units and mode
        /// </summary>
        /// <param name="charlist">The character list returned from the scale read</param>
        private string FormatWeight(List<int> charlist)
        {
            // Configured positions are 1-based and count the StartOfText character as position 1,
            // so position n is list index n - 1.
            int unitsCharLoc = UnitsPosition - 1;
            int modeCharLoc = ModePosition - 1;
            int motionCharLoc = MotionPosition - 1;

            string weight = string.Empty;

            try
            {
                // An index past the frame's end throws ArgumentOutOfRangeException, which the
                // catch turns into the formatting error. An empty frame, from no StartOfText
                // within MaxCharToRead characters, always ends up there.
                if (charlist[unitsCharLoc] == LbUnitsChar && charlist[modeCharLoc] == GrossModeChar && charlist[motionCharLoc] == NoMotionChar)
                {
                    StringBuilder strIncoming = new StringBuilder();

                    // The range is inclusive. Begin 3 and end 8 give GetRange(2, 6), which covers
                    // indices 2 to 7, that is, six characters.
                    foreach (int chips in charlist.GetRange(WeightBeginPosition - 1, (WeightEndPosition + 1) - WeightBeginPosition))
                    {
                        // weight is reassigned the whole accumulated text on each pass, so after
                        // the loop it holds every character in the range.
                        weight = strIncoming.Append(Convert.ToChar(chips)).ToString();
                    }
                }
                else
                {
                    weight = "Error reading scale weight. Check that scale units match configured weight unit and scale mode is Gross, or scale may be in motion.";
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
                weight = "Error formatting scale weight";
            }

            return weight;
        }

        /// <summary>
        /// This will call the itterative Read Weight Seriel State
        /// </summary>
        public void ReadWeight()
        {
            // A second press while polling acts as Stop Read.
            if (_cancelRead)
            {
                _cancelRead = false;
                AsyncWorker.StopContinuousProcess(_processId);
                return;
            }

            _cancelRead = true;

            // Passing an interval and _processId runs this as a continuous process. It repeats the
            // read every half second at below-normal priority until StopContinuousProcess is
            // called with the same id.
            AsyncWorker.Execute(
                () =>
                {
                    var response = new GetScaleWeightResponse();
                    response = GetScaleWeight(new GetScaleWeightRequest());
                    return response;
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Debug rows are replaced only on success, so a failed poll leaves the
                        // previous read's rows in place.
                        DebugArray.Clear();

                        ScaleWeightDisplay = response.ScaleWeight;
                        foreach (var debugInformation in response.DebugRead)
                        {
                            DebugArray.Add(new DebugDataViewModel()
                            {
                                Character = debugInformation.Character,
                                Position = debugInformation.Position,
                                AscChar = debugInformation.AsciiCharacter,
                                WeightString = debugInformation.WeightString
                            });
                        }
                    }
                    else
                    {
                        ScaleWeightDisplay = response.FailureInformation;
                    }
                    // ScaleWeightDisplay is a plain auto-property, so the view learns of a new
                    // value only through this call.
                    NotifyChanged("ScaleWeightDisplay");
                }
                , TimeSpan.FromSeconds(0.5), processId: _processId, priority: ThreadPriority.BelowNormal);
        }
        #endregion
    }
}
