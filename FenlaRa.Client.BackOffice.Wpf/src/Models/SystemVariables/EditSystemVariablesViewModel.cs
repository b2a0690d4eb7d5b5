/*
 * Loads, edits and saves system-wide settings and per-yard next-number counters through the
 * back-office service. The constructor creates the model and an empty yard list, then starts
 * LoadData, which fills SystemVariablesModel and, on success, calls LoadYards for the first time.
 * That first successful yard load starts a 30-second timer that re-runs LoadYards until the view
 * closes. Each reload merges the server values into the existing yard and number objects, keeping
 * any value the user has changed but not saved. SaveUpdates packs the settings, the yards and the
 * customer number into one request and closes the view when the service reports success.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Implementation.Security;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.SystemVariables
{
    public class EditSystemVariablesViewModel : ViewModel
    {
        #region Private Properties

        /// <summary>
        /// Customer number last received from the server. LoadYards compares CurrentCustomerNumber
        /// with it to tell an unsaved edit from a stale value, and NextNumberValidate uses it as
        /// the lowest allowed value.
        /// </summary>
        private long _oldCustomerNumber;
        private SystemVariablesModel _systemVariablesModel;
        private ObservableCollection<YardSystemVariablesData> _yardVariableList;
        /// <summary>
        /// Column captions for the numbers grid, rebuilt from the first yard's number types on each
        /// successful yard load.
        /// </summary>
        private List<string> _numbersDisplayList = new List<string>();
        /// <summary>
        /// Backing value for OnNumbersTab, which decides whether the Refresh action is enabled.
        /// </summary>
        private bool _onNumbersTab;
        /// <summary>
        /// Auto-refresh timer. It is null until the first yard load succeeds, and null again once
        /// OnClose has disposed it.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Set on close, so a first yard load that finishes later starts no refresh.
        /// </summary>
        private bool _closed;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeObjects must run before LoadData, because the load callback writes into
        /// SystemVariablesModel and YardVariableList.
        /// </summary>
        public EditSystemVariablesViewModel()
        {
            InitializeObjects();

            LoadData();

            // Runs NextNumberValidate, which puts back the server customer number when a smaller
            // one was entered.
            NextNoValidateCommand = new ViewAction( "Next Number Validate",
                                                    false,
                                                    ( a, o ) => NextNumberValidate() );
            // The Refresh action reloads the yards on demand. It is enabled only while
            // OnNumbersTab is true, and that property's setter re-evaluates it.
            Actions.Add( new ViewAction( Helper.GetTextOptionsText( TextBindingName.RefreshButton ),
                                         false,
                                         ( a, o ) => RefreshUniqueNumbers( null, null ),
                                         ( a, o ) => OnNumbersTab,
                                         iconResource: "CODE.Framework-Icon-Refresh" ) );
            // Save sends every setting and yard in one request; see SaveUpdates.
            Actions.Add( new ViewAction( Helper.GetTextOptionsText( TextBindingName.SaveButton ),
                                         false,
                                         ( a, o ) => SaveUpdates(),
                                         iconResource: "CODE.Framework-Icon-Save" ) );
            Actions.Add( new CloseCurrentViewAction( this, "Close" ) );

            DirectorySearchCommand = new ViewAction( "Directory Lookup", false, ( a, o ) => DirectoryLookup() );

            FileSearchCommand = new ViewAction( "File Lookup", false, ( a, o ) => FileLookup() );

            // OnClose sets _closed and tears down the timer, so no further reloads are started
            // after the view is gone.
            Closed += OnClose;
        }

        /// <summary>
        /// Builds a repeating timer of 30,000 ms (TimeSpan.FromSeconds(30).TotalMilliseconds). Its
        /// Elapsed handler calls LoadYards(false), so a timed reload never starts a second timer.
        /// </summary>
        private void AutoLoadNumbers()
        {
            _timer = new Timer( TimeSpan.FromSeconds( 30 ).TotalMilliseconds );
            _timer.AutoReset = true;
            _timer.Elapsed += RefreshUniqueNumbers;
            _timer.Start();
        }

        /// <summary>
        /// _closed is set before the timer check, so a first yard load that is still running sees
        /// it and skips AutoLoadNumbers. The null check means the timer is stopped and disposed at
        /// most once.
        /// </summary>
        private void OnClose( object sender, EventArgs eventArgs )
        {
            _closed = true;
            if ( _timer == null ) return;

            _timer.Stop();
            _timer.Dispose();
            _timer = null;
        }

        /// <summary>
        /// Shared by the timer's Elapsed event and the Refresh action, which passes two nulls; both
        /// arguments are ignored.
        /// </summary>
        private void RefreshUniqueNumbers( object sender, ElapsedEventArgs e )
        {
            LoadYards( false );
        }

        public bool OnNumbersTab
        {
            get { return _onNumbersTab; }
            // InvalidateAllActions makes the Refresh action's can-execute check run again whenever
            // the tab changes.
            set
            {
                _onNumbersTab = value;
                InvalidateAllActions();
            }
        }

        #endregion

        #region Autoloaded Properties

        public ViewAction DirectorySearchCommand { get; set; }
        public ViewAction FileSearchCommand { get; set; }
        public ViewAction NextNoValidateCommand { get; set; }

        public SystemVariablesModel SystemVariablesModel
        {
            get { return _systemVariablesModel; }
            set
            {
                _systemVariablesModel = value;
                NotifyChanged( "SystemVariablesModel" );
            }
        }

        /// <summary>
        /// Neither this setter nor the one for YardVariableList raises a change notice; LoadYards
        /// calls NotifyChanged with an empty name after updating them.
        /// </summary>
        public List<string> NumbersDisplayList
        {
            get { return _numbersDisplayList; }
            set { _numbersDisplayList = value; }
        }

        public ObservableCollection<YardSystemVariablesData> YardVariableList
        {
            get { return _yardVariableList; }
            set { _yardVariableList = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Null or empty input returns an empty string without calling SecurityHelper. Otherwise
        /// the value is decrypted with SecurityService.PasswordKey, the same key EncryptPassword
        /// uses.
        /// </summary>
        private string DecryptPassword( string p )
        {
            var decryptedPassword = "";

            if ( !string.IsNullOrEmpty( p ) )
                decryptedPassword = SecurityHelper.DecryptString( p, SecurityService.PasswordKey );

            return decryptedPassword;
        }

        /// <summary>
        /// Writes the chosen folder to UpdatePath; a cancelled dialog leaves the value unchanged.
        /// </summary>
        private void DirectoryLookup()
        {
            var dl = new System.Windows.Forms.FolderBrowserDialog();

            if ( dl.ShowDialog() != System.Windows.Forms.DialogResult.OK ) return;

            SystemVariablesModel.UpdatePath = dl.SelectedPath;
        }

        /// <summary>
        /// Mirrors DecryptPassword: null or empty becomes string.Empty, so a cleared password is
        /// saved as an empty value.
        /// </summary>
        private string EncryptPassword( string p )
        {
            var encryptedPassword = string.Empty;

            if ( !string.IsNullOrEmpty( p ) )
                encryptedPassword = SecurityHelper.EncryptString( p, SecurityService.PasswordKey );

            return encryptedPassword;
        }

        /// <summary>
        /// Opens a .dll picker whose starting folder is taken from the executing assembly's
        /// CodeBase. Only the file name, without its folder, goes into GeneralLedgerFileName; a
        /// cancel changes nothing.
        /// </summary>
        private void FileLookup()
        {
            var fl = new System.Windows.Forms.OpenFileDialog
                     {
                         InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase),
                         Filter = "dll files (*.dll)|*.dll"
                     };

            if ( fl.ShowDialog() != System.Windows.Forms.DialogResult.OK ) return;

            SystemVariablesModel.GeneralLedgerFileName = Path.GetFileName( fl.FileName );
        }

        /// <summary>
        /// Returns the first entry whose VariableType equals the enum's integer value. An empty
        /// list or no match yields string.Empty, and LoadData then reads that as false for the two
        /// flags.
        /// </summary>
        private string GetSystemVariableValue( List<SystemVariablesInformation> systemVariables, SystemVariableType type )
        {
            if ( systemVariables.Any() )
            {
                var sysVar = systemVariables.FirstOrDefault( s => s.VariableType == ( int ) type );

                if ( sysVar != null ) return sysVar.Value;
            }

            return string.Empty;
        }

        private void InitializeObjects()
        {
            SystemVariablesModel = new SystemVariablesModel();

            YardVariableList = new ObservableCollection<YardSystemVariablesData>();
        }

        /// <summary>
        /// A result that is null or not a GetSystemVariablesResponse is replaced by
        /// ServiceHelper.PopulateNullResponse, so the callback gets a response object to check
        /// Success on.
        /// </summary>
        private static GetSystemVariablesResponse GetSystemVariables( GetSystemVariablesRequest request )
        {
            var response =
                    new ServiceHelper().Call<IBackOfficeService>( service => service.GetSystemVariables( request ) ) as
                    GetSystemVariablesResponse;

            if( response == null)
                response = ServiceHelper.PopulateNullResponse<GetSystemVariablesResponse>();

            return response;
        }

        /// <summary>
        /// Fetches through AsyncWorker and applies the response in the callback. An exception while
        /// reading the values shows the corrupt-data notice. LoadYards still runs after that,
        /// because it sits outside the try/catch.
        /// </summary>
        private void LoadData()
        {
            AsyncWorker.Execute( ( ) => GetSystemVariables( new GetSystemVariablesRequest() ),
                                 ( response ) =>
                                 {
                                     if( response.Success )
                                     {
                                         try
                                         {
                                             SystemVariablesModel.DatabaseName = GetSystemVariableValue( response.SystemVariables, SystemVariableType.Database_Name );
                                             SystemVariablesModel.UpdatePath = GetSystemVariableValue( response.SystemVariables, SystemVariableType.Update_Path );
                                             SystemVariablesModel.UpdateUrl = GetSystemVariableValue( response.SystemVariables, SystemVariableType.Update_Url );
                                             SystemVariablesModel.GeneralLedgerFileName = GetSystemVariableValue( response.SystemVariables, SystemVariableType.General_Ledger_FileName );
                                             SystemVariablesModel.EmailServer = GetSystemVariableValue( response.SystemVariables, SystemVariableType.EmailServer );
                                             SystemVariablesModel.EmailPort = GetSystemVariableValue( response.SystemVariables, SystemVariableType.EmailPort );
                                             SystemVariablesModel.EmailUsername = GetSystemVariableValue( response.SystemVariables, SystemVariableType.EmailUsername );

                                             // The stored value comes back encrypted; an empty
                                             // result is kept as null, the model's initial value.
                                             var emailPassword = DecryptPassword( GetSystemVariableValue( response.SystemVariables, SystemVariableType.EmailPassword ) );

                                             SystemVariablesModel.EmailPassword = string.IsNullOrEmpty( emailPassword ) ? null : emailPassword;

                                             bool renum;
                                             // A missing or non-boolean value leaves renum false,
                                             // because TryParse sets its out value to false on
                                             // failure.
                                             bool.TryParse( GetSystemVariableValue( response.SystemVariables, SystemVariableType.Renumber_Packs_Off ), out renum );
                                             SystemVariablesModel.RenumberPacksOff = renum;

                                             bool isReplicatedEnvironment;
                                             bool.TryParse( GetSystemVariableValue( response.SystemVariables, SystemVariableType.Is_Replicated_Environment ),
                                                            out isReplicatedEnvironment );
                                             SystemVariablesModel.IsReplicatedEnvironment = isReplicatedEnvironment;
                                         }
                                         catch ( Exception )
                                         {
                                             Controller.Notification( TextOptions.TextList.First( t => t.BindingCodeEnum == TextBindingName.CorruptSystemVariableData ).Text );
                                         }

                                         // Yards load only after the settings load succeeds.
                                         // Passing true lets this first yard load start the
                                         // auto-refresh timer.
                                         LoadYards( true );
                                     }
                                     else
                                         MessageBoxHelper.ShowError( response.FailureInformation );
                                 },
                                 this );
        }

        /// <summary>
        /// Uses the same null-replacement pattern as GetSystemVariables.
        /// </summary>
        private static GetYardsAndVariablesResponse GetYardsAndVariables( GetYardsAndVariablesRequest request )
        {
            var response =
                    new ServiceHelper().Call<IBackOfficeService>( service => service.GetYardsAndVariables( request ) ) as
                    GetYardsAndVariablesResponse;

            if( response == null)
                response = ServiceHelper.PopulateNullResponse<GetYardsAndVariablesResponse>();

            return response;
        }

        /// <summary>
        /// Merges the server's yards into YardVariableList instead of replacing it, so the bound
        /// rows stay the same objects. Yards are matched by YardId, and unknown ones are appended
        /// at the end. Yards the server no longer sends stay in the list.
        /// </summary>
        private void LoadYards( bool isInitialLoad = false)
        {
            AsyncWorker.Execute( ( ) => GetYardsAndVariables( new GetYardsAndVariablesRequest() ),
                                 ( response ) =>
                                 {
                                     if ( response.Success )
                                     {
                                         foreach ( var yard in response.Yards )
                                         {
                                             YardSystemVariablesData vm;
                                             var newYard = false;

                                             // Matching by YardId is what lets a timed refresh
                                             // update an existing row instead of adding a
                                             // duplicate.
                                             vm = YardVariableList.FirstOrDefault( y => y.YardId == yard.YardId );

                                             if ( vm == null )
                                             {
                                                 vm = new YardSystemVariablesData();
                                                 newYard = true;
                                             }

                                             // Mapping runs for new and existing yards alike,
                                             // before their numbers are merged.
                                             Mapper.Map( yard, vm );

                                             foreach ( var no in yard.Numbers )
                                             {
                                                 // Built for every server number, but only added when
                                                 // the yard has no entry of that type yet.
                                                 var newNumber = new NextNumberDataModel ( yard.YardId, yard.YardName ) {
                                                     CurrentNumber = no.NextNumber, OldNumber = no.NextNumber, NumberType = no.NumberType
                                                 };

                                                 // Numbers are matched by type within a yard.
                                                 // OldNumber takes the server value. CurrentNumber
                                                 // takes it too, unless it holds an unsaved edit.
                                                 var number = vm.Numbers.FirstOrDefault( n => n.NumberType == no.NumberType );

                                                 if ( number == null )
                                                     vm.Numbers.Add( newNumber );
                                                 else
                                                 {
                                                     // Example: with OldNumber 100, a CurrentNumber of
                                                     // 100 is replaced by a server value of 105. An
                                                     // edited CurrentNumber of 120 is kept, and only
                                                     // OldNumber becomes 105.
                                                     if ( number.CurrentNumber == number.OldNumber )
                                                         number.CurrentNumber = no.NextNumber;
                                                     number.OldNumber = no.NextNumber;
                                                 }
                                             }

                                             // A new yard is added only after its numbers are
                                             // filled, so its row appears complete.
                                             if ( newYard )
                                                 YardVariableList.Add( vm );
                                         }

                                         // The customer number keeps an unsaved edit in the same
                                         // way.
                                         if ( SystemVariablesModel.CurrentCustomerNumber == _oldCustomerNumber )
                                             SystemVariablesModel.CurrentCustomerNumber = response.CustomerNumber;
                                         // Always moves to the server value, so the next refresh
                                         // and NextNumberValidate compare against the latest
                                         // number.
                                         _oldCustomerNumber = response.CustomerNumber;

                                         if ( YardVariableList.Any() )
                                         {
                                             // Captions come from the first yard only, in the
                                             // order that yard's numbers were added.
                                             NumbersDisplayList = YardVariableList.First().Numbers.Select( n => n.NumberTypeDisplay ).ToList();

                                         }

                                         // An empty property name tells WPF bindings that every
                                         // property changed. That also covers NumbersDisplayList
                                         // and YardVariableList, whose setters raise nothing.
                                         NotifyChanged("");
                                         // Only the initial call, and only while the view is still
                                         // open, starts the timer; timed reloads pass false.
                                         if (isInitialLoad && !_closed)
                                            AutoLoadNumbers();
                                     }
                                     else
                                         MessageBoxHelper.ShowError( response.FailureInformation );
                                 },
                                 this );
        }

        /// <summary>
        /// Rejects a customer number below the last server value by showing an error status and
        /// restoring that value. Example: with 500 from the server, entering 480 resets to 500,
        /// while 500 or 520 is kept.
        /// </summary>
        private void NextNumberValidate()
        {
            if ( SystemVariablesModel.CurrentCustomerNumber < _oldCustomerNumber )
            {
                StatusMessageHelper.Show( "New Customer Number must be greater than original.", ApplicationStatus.Error );
                SystemVariablesModel.CurrentCustomerNumber = _oldCustomerNumber;
            }
        }

        /// <summary>
        /// Maps each yard to a YardsAndVariablesInformation and adds ten setting entries, each
        /// stamped with the current user's id. The flags are sent as "true" or "false", which
        /// bool.TryParse in LoadData reads back, and the password is encrypted before sending.
        /// </summary>
        private void SaveUpdates()
        {
            var request = new SaveSystemVariablesRequest();

            foreach( var yard in YardVariableList )
            {
                var y = new YardsAndVariablesInformation();
                Mapper.Map( yard, y );
                request.Yards.Add( y );
            }

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.DatabaseName,
                VariableType = ( int ) SystemVariableType.Database_Name,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.UpdatePath,
                VariableType = ( int ) SystemVariableType.Update_Path,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.UpdateUrl,
                VariableType = ( int ) SystemVariableType.Update_Url,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.GeneralLedgerFileName,
                VariableType = ( int ) SystemVariableType.General_Ledger_FileName,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.EmailServer,
                VariableType = ( int ) SystemVariableType.EmailServer,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.EmailPort,
                VariableType = ( int ) SystemVariableType.EmailPort,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.EmailUsername,
                VariableType = ( int ) SystemVariableType.EmailUsername,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = EncryptPassword( SystemVariablesModel.EmailPassword ),
                VariableType = ( int ) SystemVariableType.EmailPassword,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
            {
                Value = SystemVariablesModel.RenumberPacksOff ? "true" : "false",
                VariableType = ( int ) SystemVariableType.Renumber_Packs_Off,
                ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
            } );

            request.SystemVariables.Add( new SystemVariablesInformation
                                         {
                                             Value = SystemVariablesModel.IsReplicatedEnvironment ? "true" : "false",
                                             VariableType = ( int ) SystemVariableType.Is_Replicated_Environment,
                                             ModifiedByUserId = FenlaRaPrincipal.CurrentUserId
                                         } );

            // A new request carries the built lists plus the model's CurrentCustomerNumber. The
            // view closes only on success; otherwise the failure is shown and the edits remain on
            // screen.
            AsyncWorker.Execute( ( ) => SaveSystemVariables( new SaveSystemVariablesRequest
                                                             {
                                                                     SystemVariables = request.SystemVariables,
                                                                     Yards = request.Yards,
                                                                     CurrentCustomerNumber = SystemVariablesModel.CurrentCustomerNumber
                                                             } ),
                                 ( response ) =>
                                 {
                                     if ( response.Success )
                                     {
                                         Controller.CloseViewForModel( this );
                                     }
                                     else
                                         MessageBoxHelper.ShowError( response.FailureInformation );
                                 },
                                 this,
                                 ModelStatus.Saving );
        }

        /// <summary>
        /// Uses the same null-replacement pattern as the other service calls.
        /// </summary>
        private static SaveSystemVariablesResponse
                SaveSystemVariables( SaveSystemVariablesRequest request )
        {
            var response =
                    new ServiceHelper().Call<IBackOfficeService>(
                                                                 service =>
                                                                 service.SaveSystemVariables( request ) ) as
                    SaveSystemVariablesResponse;

            if( response == null)
                response = ServiceHelper.PopulateNullResponse<SaveSystemVariablesResponse>();

            return response;
        }

        #endregion
    }
}
