/*
 * Coordinates the belmevex transfer screen: it creates the current-transfer, past-transfers and
 * settings view models, builds three tabs, and maps the selected tab to a view path in MainView
 * and to a fresh set of toolbar actions. Transfer and retry progress arrive as events from
 * CurrentTransfer, and the handlers turn them into busy overlays on the matching child view model,
 * reloading both log lists when a run completes. These overlays decide which actions are offered
 * and whether settings can be edited. Subscriptions made in the constructor are removed when the
 * view closes.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex
{
    /// <summary>
    /// Hosts the three tab views of the belmevex transfer screen and owns the toolbar actions
    /// for whichever tab is selected.
    /// </summary>
    public class BelmeVexTransferViewModel : ViewModel
    {
        private CurrentTransferViewModel _currentTransfer;

        private string _mainView;

        private BelmeVexServiceTransferTabItem _selectedTab;

        private ICollection<BelmeVexServiceTransferTabItem> _tabCollection;

        private PastTransfersViewModel _pastTransfers;

        private SettingsViewModel _settings;

        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        public BelmeVexServiceTransferTabItem SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                NotifyChanged("SelectedTab");
                // SetView runs before LoadActions. SetView returns early on null, but LoadActions
                // reads SelectedTab.Type directly, so a non-null tab is expected here.
                SetView();
                LoadActions();
            }
        }

        public ICollection<BelmeVexServiceTransferTabItem> TabCollection
        {
            get { return _tabCollection; }
            set
            {
                _tabCollection = value;
                NotifyChanged("TabCollection");
            }
        }

        /// <summary>
        /// The steps run in a fixed order. InitializeData must create the child view models before
        /// LoadEvents subscribes to them and before LoadTabs selects a tab, because selecting a tab
        /// runs LoadActions, which reads CurrentTransfer.BusyOverlay.
        /// </summary>
        public BelmeVexTransferViewModel()
        {
            InitializeData();
            LoadEvents();
            LoadTabs();

            InvalidateAllActions();

            // Handlers attached in LoadEvents are detached when the view closes, so the child view
            // models stop calling back into this instance.
            Closed += OnClose;
      }

        private void OnClose(object sender, EventArgs e)
        {
            UnloadEvents();
        }

        /// <summary>
        /// Both transfer event kinds are raised by CurrentTransfer. A change of selected log in
        /// PastTransfers re-evaluates which actions can run.
        /// </summary>
        private void LoadEvents()
        {
            CurrentTransfer.Transfer += TransferEvent;
            CurrentTransfer.RetryTransfer += RetryTransferEvent;
            PastTransfers.SelectionChanged += SelectedLogChanged;
        }

      private void UnloadEvents()
      {
         CurrentTransfer.Transfer -= TransferEvent;
         CurrentTransfer.RetryTransfer -= RetryTransferEvent;
         PastTransfers.SelectionChanged -= SelectedLogChanged;
      }

        /// <summary>
        /// Rebuilds the toolbar after the selected past log changes; RetryTransfer reads
        /// SelectedLog when the retry action fires.
        /// </summary>
        private void SelectedLogChanged(object sender, EventArgs e)
        {
            InvalidateAllActions();
            LoadActions();
        }

        /// <summary>
        /// Progress from a retry shows in the past-transfers overlay. Start raises it with a title
        /// and message, Update changes only the message, and Completed lowers it but keeps the
        /// final title and message; any other event type changes nothing.
        /// </summary>
        private void RetryTransferEvent(object sender, BelmeVexServiceTransferEventArgs e)
        {
            switch(e.Type)
            {
                case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Start:
                    PastTransfers.BusyOverlay = true;
                    PastTransfers.BusyOverlayTitle = e.Title;
                    PastTransfers.BusyOverlayMessage = e.Message;
                    break;
                case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Update:
                    PastTransfers.BusyOverlayMessage = e.Message;
                    break;
                case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed:
                    PastTransfers.BusyOverlay = false;
                    PastTransfers.BusyOverlayTitle = e.Title;
                    PastTransfers.BusyOverlayMessage = e.Message;
		            // A finished retry changes the stored logs, so both the current-transfer logs
		            // and the past-transfer list are reloaded.
		            CurrentTransfer.LoadLogs();
					PastTransfers.UpdateLogs();
					break;
            }

            InvalidateAllActions();
        }

        /// <summary>
        /// Drives the current-transfer overlay in the same way. Actions are rebuilt afterwards
        /// because LoadActions hides the test, submit and close actions while
        /// CurrentTransfer.BusyOverlay is true: on Start they disappear, and on Completed or
        /// TestCompleted they return.
        /// </summary>
        private void TransferEvent(object sender, BelmeVexServiceTransferEventArgs e)
        {
            switch(e.Type)
            {
                case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Start:
                    CurrentTransfer.BusyOverlay = true;
                    CurrentTransfer.BusyOverlayTitle = e.Title;
                    CurrentTransfer.BusyOverlayMessage = e.Message;
                    break;
                case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Update:
                    CurrentTransfer.BusyOverlayMessage = e.Message;
                    break;
                case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed:
                    CurrentTransfer.BusyOverlay = false;
                    CurrentTransfer.BusyOverlayTitle = e.Title;
                    CurrentTransfer.BusyOverlayMessage = e.Message;
					CurrentTransfer.LoadLogs();
					PastTransfers.UpdateLogs();
					break;
            	// A test run clears the overlay but reloads no logs; only Completed refreshes the
            	// log lists.
            	case BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.TestCompleted:
		            CurrentTransfer.BusyOverlay = false;
		            CurrentTransfer.BusyOverlayTitle = e.Title;
		            CurrentTransfer.BusyOverlayMessage = e.Message;
					break;
            }

            InvalidateAllActions();
            LoadActions();
        }

        /// <summary>
        /// Settings may be edited only while neither child overlay is up. The Change Settings
        /// action uses this as its can-execute check.
        /// </summary>
        private bool CanEditSettings()
        {
            if (CurrentTransfer.BusyOverlay || PastTransfers.BusyOverlay)
                return false;

	        return true;
        }

        private void EditSettings()
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditSettingsClosed;
            // Opens the Yard Edit action for the current yard on its Services tab. The sinks let
            // EditSettingsClosed run when that view closes, so the Settings tab reloads what was
            // edited there.
            Controller.Action("Yard", "Edit", new {YardId = YardOptions.YardId, Tab = "Services"}, sinks);
        }

        private void EditSettingsClosed(object sender, ViewResultEventArgs args)
        {
            Settings.RefreshData();
        }

        /// <summary>
        /// Creates all three child view models; the rest of the class dereferences them without
        /// null checks.
        /// </summary>
        private void InitializeData()
        {
            CurrentTransfer = new CurrentTransferViewModel();
            PastTransfers = new PastTransfersViewModel();
            Settings = new SettingsViewModel();
        }

        public CurrentTransferViewModel CurrentTransfer
        {
            get { return _currentTransfer; }
            set
            {
                _currentTransfer = value;
                NotifyChanged("CurrentTransfer");
            }
        }

        public PastTransfersViewModel PastTransfers
        {
            get { return _pastTransfers; }
            set
            {
                _pastTransfers = value;
                NotifyChanged("PastTransfers");
            }
        }

        public SettingsViewModel Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                NotifyChanged("Settings");
            }
        }

        /// <summary>
        /// Rebuilds the toolbar from scratch for the selected tab. For example, on the Current
        /// Transfer tab with no overlay the list is Test Transfer, Submit Transfer and Close;
        /// during a transfer, with CurrentTransfer.BusyOverlay true, the list is empty.
        /// </summary>
        private void LoadActions()
        {
            Actions.Clear();

            // Test Transfer calls SubmitTransactions with true and Submit Transfer calls it with
            // false. Both are left out while a transfer is in progress.
            if (SelectedTab.Type == BelmeVexServiceTransferTabType.CurrentTransfer && !CurrentTransfer.BusyOverlay)
            {
                Actions.Add(new ViewAction("Test Transfer", false, (a, o) =>
                                                                   {
                                                                       CurrentTransfer.SubmitTransactions(true);
                                                                   }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Flag", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
                Actions.Add(new ViewAction("Submit Transfer", false, (a, o) =>
                                                                     {
																		 CurrentTransfer.SubmitTransactions(false);
                                                                     }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Upload", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            }

            if (SelectedTab.Type == BelmeVexServiceTransferTabType.PastTransfers)
            {
                // Retry Transfer has no can-execute check; RetryTransfer itself ignores the click
                // while either overlay is up or no log is selected.
                Actions.Add(new ViewAction("Retry Transfer", false, (a, o) =>
                {
                    RetryTransfer();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Redo", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            }

            if (SelectedTab.Type == BelmeVexServiceTransferTabType.Settings)
            {
                // Change Settings stays listed and relies on CanEditSettings, which returns false
                // during a transfer or a retry.
                Actions.Add(new ViewAction("Change Settings", false, (a, o) =>
                                                              {
                                                                  EditSettings();
                                                              }, (a, o) =>
                                                                 {
                                                                     return CanEditSettings();
                                                                 }, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            }

			// Close is offered only while no current transfer is running; the past-transfers
			// overlay does not remove it.
			if (!CurrentTransfer.BusyOverlay)
				Actions.Add(new CloseCurrentViewAction(this, "Close", true, ""));

            InvalidateAllActions();
        }

        /// <summary>
        /// Hands the selected past log to CurrentTransfer.RetryLog, whose progress comes back
        /// through RetryTransferEvent.
        /// </summary>
        private void RetryTransfer()
        {
            if (CurrentTransfer.BusyOverlay || PastTransfers.BusyOverlay)
                return;

            if (PastTransfers.SelectedLog == null)
                return;

            CurrentTransfer.RetryLog(PastTransfers.SelectedLog);
        }

        private void LoadTabs()
        {
            TabCollection = new ObservableCollection<BelmeVexServiceTransferTabItem>
                            {
                                new BelmeVexServiceTransferTabItem() {Type = BelmeVexServiceTransferTabType.CurrentTransfer, Text1 = "Current Transfer"},
                                new BelmeVexServiceTransferTabItem() {Type = BelmeVexServiceTransferTabType.PastTransfers, Text1 = "Past Transfers"},
                                new BelmeVexServiceTransferTabItem() {Type = BelmeVexServiceTransferTabType.Settings, Text1 = "Settings"},
                            };

            // Assigning through the property runs SetView and LoadActions, so the screen opens on
            // Transfer/CurrentTransfer with its actions loaded. First cannot fail because that tab
            // was just added.
            SelectedTab = TabCollection.First(t => t.Type == BelmeVexServiceTransferTabType.CurrentTransfer);
        }

        private void SetView()
        {
            if (SelectedTab == null)
                return;

            switch(SelectedTab.Type)
            {
                case BelmeVexServiceTransferTabType.CurrentTransfer:
                    MainView = "Transfer/CurrentTransfer";
                    break;
                case BelmeVexServiceTransferTabType.PastTransfers:
                    MainView = "Transfer/PastTransfers";
                    break;
                case BelmeVexServiceTransferTabType.Settings:
                    MainView = "Transfer/Settings";
                    break;
                // An unrecognised tab type leaves MainView as it was.
                default:
                    break;
            }
        }
    }
}
