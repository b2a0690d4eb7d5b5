/*
 * Lists past transfer log entries for the current yard, newest first, and tracks which one is
 * selected. The constructor fills the filter lookup and then starts a load through AsyncWorker,
 * and UpdateLogs runs the same load again. Each load fetches the yard's logs, looks up a user name
 * for each entry and converts its dates to local time. It then refills the Logs collection in
 * place and restores the earlier selection by Id. Selection changes raise SelectionChanged so a
 * host view can react.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    public class PastTransfersViewModel : ViewModel
    {
        private bool _busyOverlay;
        private string _busyOverlayMessage;
        private string _busyOverlayTitle;
        private ObservableItemCollection<BelmeVexServiceLogViewModel> _logs;
        private ICollection<EnumsForBinding<BelmeVexServiceFilter>> _belmeVexServiceFilterTypes;
        private BelmeVexServiceLogViewModel _selectedLog;
        /// <summary>
        /// Raised after SelectedLog changes and its property notification has gone out, including
        /// when a reload sets it to null.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        public PastTransfersViewModel()
        {
            // The filter types must exist before loading, because each loaded entry looks up its
            // filter display text in that list.
            InitializeData();

            LoadLogs();
        }

        public bool BusyOverlay
        {
            get { return _busyOverlay; }
            set
            {
                if (_busyOverlay == value) return;
                _busyOverlay = value;
                NotifyChanged(() => BusyOverlay);
            }
        }

        public string BusyOverlayMessage
        {
            get { return _busyOverlayMessage; }
            set
            {
                if (_busyOverlayMessage == value) return;
                _busyOverlayMessage = value;
                NotifyChanged(() => BusyOverlayMessage);
            }
        }

        public string BusyOverlayTitle
        {
            get { return _busyOverlayTitle; }
            set
            {
                if (_busyOverlayTitle == value) return;
                _busyOverlayTitle = value;
                NotifyChanged(() => BusyOverlayTitle);
            }
        }

        public ObservableItemCollection<BelmeVexServiceLogViewModel> Logs
        {
            get { return _logs; }
            set
            {
                if (ReferenceEquals(_logs, value)) return;
                _logs = value;
                NotifyChanged(() => Logs);
            }
        }

        public ICollection<EnumsForBinding<BelmeVexServiceFilter>> BelmeVexServiceFilterTypes
        {
            get { return _belmeVexServiceFilterTypes; }
            set
            {
                if (ReferenceEquals(_belmeVexServiceFilterTypes, value)) return;
                _belmeVexServiceFilterTypes = value;
                NotifyChanged(() => BelmeVexServiceFilterTypes);
            }
        }

        public BelmeVexServiceLogViewModel SelectedLog
        {
            get { return _selectedLog; }
            set
            {
                if (ReferenceEquals(_selectedLog, value)) return;
                _selectedLog = value;
                NotifyChanged(() => SelectedLog);
                if (SelectionChanged != null) SelectionChanged(this, new EventArgs());
            }
        }

        private static GetBelmeVexServiceLogsResponse GetBelmeVexServiceLogs(GetBelmeVexServiceLogsRequest request)
        {
            // If the call yields null or another type, the as-cast gives null and
            // PopulateNullResponse supplies the response instead; LoadLogs then checks only
            // Success.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetBelmeVexServiceLogs(request)) as GetBelmeVexServiceLogsResponse ?? ServiceHelper.PopulateNullResponse<GetBelmeVexServiceLogsResponse>();
        }

        private static GetUserResponse GetUser(GetUserRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetUser(request)) as GetUserResponse ?? ServiceHelper.PopulateNullResponse<GetUserResponse>();
        }

        private void InitializeData()
        {
            Logs = new ObservableItemCollection<BelmeVexServiceLogViewModel>();
            BelmeVexServiceFilterTypes = new ObservableCollection<EnumsForBinding<BelmeVexServiceFilter>>(EnumSupport.GetEnumForBinding<BelmeVexServiceFilter>());
        }

        private void LoadLogs()
        {
            // The first lambda builds the request and calls the service through AsyncWorker; the
            // second lambda receives that response.
            AsyncWorker.Execute(() => GetBelmeVexServiceLogs(new GetBelmeVexServiceLogsRequest
            {
                YardId = YardOptions.YardId
            }), (logsResponse) =>
            {
                // On failure nothing changes: the existing list and the selection stay as they
                // were.
                if (logsResponse.Success)
                {
                    Logs.Clear();
                    var logs = logsResponse.Logs.OrderByDescending(x => x.TransferDate);
                    // The selected Id is read before the list is refilled so that the same entry
                    // can be picked again afterwards. Guid.Empty marks that nothing was selected.
                    var selectedLogId = SelectedLog == null ? Guid.Empty : SelectedLog.Id;
                    foreach (var log in logs)
                    {
                        // This makes one GetUser service call per log entry inside the completion
                        // callback, so loading 50 entries makes 50 more calls.
                        var userResponse = GetUser(new GetUserRequest
                        {
                            UserId = log.UserId
                        });
                        // A failed user lookup leaves the name empty; the entry is still added.
                        var userName = userResponse.Success ? userResponse.User.Username : string.Empty;
                        Logs.Add(new BelmeVexServiceLogViewModel
                        {
                            Id = log.Id,
                            BelmeVexServiceId = log.BelmeVexServiceId,
                            BelmeVexServiceFilter = log.BelmeVexServiceFilter,
                            StartReceiptNumber = log.StartReceiptNumber,
                            EndReceiptNumber = log.EndReceiptNumber,
                            StartTicketNumber = log.StartTicketNumber,
                            EndTicketNumber = log.EndTicketNumber,
                            StartDate = log.StartDate.ToLocalTime(),
                            EndDate = log.EndDate.ToLocalTime(),
                            TransferDate = log.TransferDate.ToLocalTime(),
                            BelmeVexServiceFilterDisplay = BelmeVexServiceFilterTypes.FirstOrDefault(x => x.ItemType == log.BelmeVexServiceFilter).Display,
                            PassedCount = log.PassedCount,
                            ItemCount = log.ItemCount,
                            HasErrors = log.HasErrors,
                            UserId = log.UserId,
                            UserName = userName
                        });
                    }
                    // With no earlier selection, the newest entry is chosen. Otherwise the entry
                    // with the same Id is chosen, or null if that entry is gone. Example: if entry
                    // B was selected and a reload returns A and C, SelectedLog becomes null and
                    // SelectionChanged fires.
                    if (selectedLogId == Guid.Empty) SelectedLog = Logs.FirstOrDefault();
                    else SelectedLog = Logs.FirstOrDefault(x => x.Id == selectedLogId);
                }
            });
        }

        /// <summary>
        /// Reloads from the service with the same steps as construction, keeping the current
        /// selection by Id when that entry is still present.
        /// </summary>
        public void UpdateLogs()
        {
            LoadLogs();
        }
    }
}
