/*
 * Lets the user edit the Jpegger internal and external addresses and ports, starting from the
 * values stored in YardOptions. The constructor copies those options into bindable properties,
 * sets the connection message from the stored connection state, and registers a reset action and a
 * close action. The reset action sends all four edited values to a connection test on a background
 * worker, and the response's IsExternal flag decides which side's connected flag is updated. On
 * success, the tested side's values are written back to YardOptions and the active address is
 * chosen, with internal taking priority. Save then stores the tested side for the yard.
 */
using System;
using System.Windows;
using System.Windows.Input;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Model
{
    public class JpeggerConfigureViewModel : ViewModel
    {
        public JpeggerConfigureViewModel()
        {
            // This runs before the address properties are assigned, but it reads YardOptions
            // directly, so the order does not change the message it picks.
            InitializeConnectionMessage();

            InternalIpAddress = YardOptions.JpeggerInternalIpAddress;
            InternalIpPort = YardOptions.JpeggerInternalIpPort;
            ExternalIpAddress = YardOptions.JpeggerExternalIpAddress;
            ExternalIpPort = YardOptions.JpeggerExternalIpPort;

            // The handler ignores both lambda arguments and starts the connection test with
            // whatever the four address properties hold at the moment of the click.
            Actions.Add(new ViewAction("Reset Connection", false, (a, o) => TestConnect(), null, "", "", ""
                , 0, false, false, ViewActionSignificance.Normal, null
                , "CODE.Framework-Icon-Repair", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new CloseCurrentViewAction(this));
        }

        #region Properties

        private string _connectionMessage;
        /// <summary>
        /// Each setter raises NotifyChanged with the property name as a string literal, so renaming
        /// a property means changing that literal too, or bindings stop refreshing.
        /// </summary>
        public string InternalIpAddress
        {
            get
            {
                return _internalIpAddress;
            }
            set
            {
                _internalIpAddress = value;
                NotifyChanged("InternalIpAddress");
            }
        }
        public int InternalIpPort
        {
            get
            {
                return _internalIpPort;
            }
            set
            {
                _internalIpPort = value;
                NotifyChanged("InternalIpPort");
            }
        }
        public string ExternalIpAddress
        {
            get
            {
                return _externalIpAddress;
            }
            set
            {
                _externalIpAddress = value;
                NotifyChanged("ExternalIpAddress");
            }
        }
        public Int32 ExternalIpPort
        {
            get
            {
                return _externalIpPort;
            }
            set
            {
                _externalIpPort = value;
                NotifyChanged("ExternalIpPort");
            }
        }
        /// <summary>
        /// The four visibility properties are computed from the two connection flags and have no
        /// setters, so any code that changes _internalIsConnected or _externalIsConnected must
        /// raise NotifyChanged for the dependent names itself.
        /// </summary>
        public Visibility InternalIsConnectedVisibility
        {
            get
            {
                return _internalIsConnected ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public Visibility ExternalIsConnectedVisibility
        {
            get
            {
                return _externalIsConnected ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// This is the inverse of InternalIsConnectedVisibility, so exactly one of the pair is
        /// Visible at a time.
        /// </summary>
        public Visibility InternalIsNotConnectedVisibility
        {
            get
            {
                return _internalIsConnected ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        public Visibility ExternalIsNotConnectedVisibility
        {
            get
            {
                return _externalIsConnected ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        public string ConnectionMessage
        {
            get
            {
                return _connectionMessage;
            }
            set
            {
                _connectionMessage = value;
                NotifyChanged("ConnectionMessage");
            }
        }
        #endregion Properties

        #region Connections

        /// <summary>
        /// When connected, the side is decided by comparing the active address with the stored
        /// internal address, and any other address counts as external. For example, if the two
        /// addresses are equal, only the internal flag is set. If YardOptions says not connected,
        /// both flags keep their values and only the message changes.
        /// </summary>
        public void InitializeConnectionMessage()
        {
            if (YardOptions.IsJpeggerConnected)
            {
                if (YardOptions.JpeggerIpAddress == YardOptions.JpeggerInternalIpAddress)
                {
                    ConnectionMessage = "Connected to Internal";
                    _internalIsConnected = true;
                    NotifyChanged("InternalIsConnectedVisibility");
                    // Returning here keeps the external branch from also setting its flag.
                    return;
                }
                ConnectionMessage = "Connected to External";
                _externalIsConnected = true;
                NotifyChanged("ExternalIsConnectedVisibility");
            }
            else
                ConnectionMessage = "Not Connected";
        }
        private void TestConnect()
        {
            JpeggerConnect();
        }
        private void JpeggerConnect()
        {
            // The notice is shown before the worker starts, because the result only arrives in the
            // completion callback below.
            Controller.Notification("Please Wait for Connection Status");
            // The first delegate runs the test with the current property values, and the second
            // receives its response.
            AsyncWorker.Execute(
                () => { return Jpegger.TestJpeggerConnection(new TestJpeggerConnectionRequest {ExternalIpAddress = ExternalIpAddress, ExternalIpPort = ExternalIpPort, InternalIpAddress = InternalIpAddress, InternalIpPort = InternalIpPort}); },
                response =>
                    {
                        // Only the side named in the response is updated. The other flag keeps its
                        // earlier value, so both flags can be true after each side has passed a
                        // separate test.
                        var isExternal = response.IsExternal;
                        if (isExternal)
                        {
                            _externalIsConnected = response.Success;
                            NotifyChanged("ExternalIsConnectedVisibility");
                            NotifyChanged("ExternalIsNotConnectedVisibility");
                        }
                        else
                        {
                            _internalIsConnected = response.Success;
                            NotifyChanged("InternalIsConnectedVisibility");
                            NotifyChanged("InternalIsNotConnectedVisibility");
                        }
                        // On failure, nothing is written to YardOptions and nothing is saved; only
                        // the flags and the message change.
                        if (response.Success)
                        {
                            MessageBoxHelper.Show("Connection has been reset.");
                            if (isExternal)
                            {
                                YardOptions.JpeggerExternalIpAddress = ExternalIpAddress;
                                YardOptions.JpeggerExternalIpPort = ExternalIpPort;
                            }
                            else
                            {
                                YardOptions.JpeggerInternalIpAddress = InternalIpAddress;
                                YardOptions.JpeggerInternalIpPort = InternalIpPort;
                            }
                            // The active address prefers internal. For example, if the internal
                            // flag is still true from an earlier test, a successful external test
                            // leaves the active address on the internal side.
                            if (_internalIsConnected)
                            {
                                YardOptions.JpeggerIpAddress = YardOptions.JpeggerInternalIpAddress;
                                YardOptions.JpeggerIpPort = YardOptions.JpeggerInternalIpPort;
                            }
                            else if (_externalIsConnected)
                            {
                                YardOptions.JpeggerIpAddress = YardOptions.JpeggerExternalIpAddress;
                                YardOptions.JpeggerIpPort = YardOptions.JpeggerExternalIpPort;
                            }
                            YardOptions.IsJpeggerConnected = true;

                            // Saving happens after the tested side's address and port are written
                            // to the options above, because the request sends them.
                            Save(isExternal);
                        }
                        // This runs for both outcomes, so the message always reflects the flags
                        // after this test.
                        SetConnectionMessage();
                    }, this, ModelStatus.Ready);
        }
        /// <summary>
        /// This uses the same priority as the active-address choice: with both flags true, it shows
        /// "Connected to Internal".
        /// </summary>
        private void SetConnectionMessage()
        {
            if (_internalIsConnected)
                ConnectionMessage = "Connected to Internal";
            else if (_externalIsConnected)
                ConnectionMessage = "Connected to External";
            else
                ConnectionMessage = "Not Connected";
        }
        /// <summary>
        /// A null result, or one of another type (which the as cast turns into null), is replaced
        /// by the response from ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static SaveJpeggerConfigurationResponse SaveJpeggerConfiguration(SaveJpeggerConfigurationRequest request)
        {
            var returnValue = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveJpeggerConfiguration(request)) as SaveJpeggerConfigurationResponse;
            if (returnValue == null)
                returnValue = ServiceHelper.PopulateNullResponse<SaveJpeggerConfigurationResponse>();

            return returnValue;
        }
        /// <summary>
        /// Stores the tested side's address for the yard. A failure is only shown to the user, and the
        /// local options keep the new values.
        /// </summary>
        private void Save(bool isExternal)
        {
            // This is a second background call, started from the test's completion callback, and
            // it runs under ModelStatus.Saving rather than Ready.
            AsyncWorker.Execute(() =>
                {
                    return SaveJpeggerConfiguration(
                        new SaveJpeggerConfigurationRequest
                        {
                            YardId = YardOptions.YardId,
                            IpAddress = isExternal ? YardOptions.JpeggerExternalIpAddress : YardOptions.JpeggerInternalIpAddress,
                            IpPort = isExternal ? YardOptions.JpeggerExternalIpPort : YardOptions.JpeggerInternalIpPort,
                            IsExternal = isExternal
                        });
                }, response =>
                    {
                        // Only a failure is reported, because the test callback has already shown
                        // its success message.
                        if(!response.Success)
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }, this, ModelStatus.Saving);

        }
        #endregion Connections

        # region Member Variables

        private string _internalIpAddress;
        private Int32 _internalIpPort;
        /// <summary>
        /// The flags start false and are set only by InitializeConnectionMessage and by test
        /// responses, which the visibility properties and SetConnectionMessage then read.
        /// </summary>
        private bool _internalIsConnected;
        private string _externalIpAddress;
        private Int32 _externalIpPort;
        private bool _externalIsConnected;

        #endregion Member Variables
    }
}
