/*
 * Runs the service request that removes general ledger transfer status for one transfer log. The
 * caller passes the log id, and the user chooses whether to go by bill, by cashier, or both. Those
 * flags go out in a single asynchronous request, and Status reports progress as plain text.
 * CanExecute gates the remove action and turns it off while a request is in flight.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using ModelStatus = CODE.Framework.Wpf.Mvvm.ModelStatus;
using ServiceHelper = FenlaRa.Client.BackOffice.Wpf.Classes.ServiceHelper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerRemoveTransferStatusViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        public GeneralLedgerRemoveTransferStatusViewModel(Guid logId)
        {
            LogId = logId;
            // Starts as true so the remove action can be used right away.
            CanExecute = true;

            Actions.Add(new ViewAction("Remove transfer status for selected items.", cmd: (action, o) => RemoveStatusForSelectedItems(), canExecute: (a, o) => CanExecute));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        private bool _canExecute;

        private bool _isBillSelected;

        private bool _isCashierSelected;

        private Guid _logId;

        private string _status;

        public bool CanExecute
        {
            get { return _canExecute; }
            set
            {
                // Only a real change raises notification and calls InvalidateAllActions, which
                // makes the actions read CanExecute again and update their enabled state.
                if (_canExecute != value)
                {
                    _canExecute = value;
                    NotifyChanged("CanExecute");
                    InvalidateAllActions();
                }
            }
        }

        public bool IsBillSelected
        {
            get { return _isBillSelected; }
            set
            {
                _isBillSelected = value;
                NotifyChanged("IsBillSelected");
            }
        }

        public bool IsCashierSelected
        {
            get { return _isCashierSelected; }
            set
            {
                _isCashierSelected = value;
                NotifyChanged("IsCashierSelected");
            }
        }

        public Guid LogId
        {
            get { return _logId; }
            set
            {
                _logId = value;
                NotifyChanged("LogId");
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyChanged("Status");
            }
        }

        private static RemoveGeneralLedgerTransferStatusResponse RemoveGeneralLedgerTransferStatus(
    RemoveGeneralLedgerTransferStatusRequest request)
        {
            var result =
                new ServiceHelper().Call(
                    (IBackOfficeService service) => service.RemoveGeneralLedgerTransferStatus(request)) as RemoveGeneralLedgerTransferStatusResponse;
            // If the service returns nothing, PopulateNullResponse supplies a response, so the
            // callback can always read Success.
            return result ?? ServiceHelper.PopulateNullResponse<RemoveGeneralLedgerTransferStatusResponse>();
        }

        private void RemoveStatusForSelectedItems()
        {
            // Disabling first prevents a second request while this one is still running.
            CanExecute = false;
            Status = "Executing";
            AsyncWorker.Execute(() => RemoveGeneralLedgerTransferStatus(new RemoveGeneralLedgerTransferStatusRequest
            {
                GeneralLedgerTransferLogId = LogId,
                ByBill = IsBillSelected,
                ByCashier = IsCashierSelected
            }), response =>
            {
                if (response.Success)
                {
                    Status = "Completed successully";
                    CanExecute = true;
                    return;
                }

                // On failure only Status changes, to the service's failure text. CanExecute stays
                // false, so the remove action remains disabled on this view.
                Status = response.FailureInformation;
            }, this);
        }
    }
}
