/*
 * View model shared by the inventory screens that tracks the selected yard and its inventory
 * month. The constructor reads the multi-yard license, then starts a two-stage background load:
 * the user's permitted yards are fetched and de-duplicated, filtered to yards valid for inventory,
 * added to YardCollection, checked for an overdue inventory roll, and finally one is selected.
 * Selecting a yard recomputes the month-range strings and refreshes one attached child view model.
 * Child view models arrive through OpenedEvent, and the load callbacks only see a child that was
 * attached before they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class InventoryModel : StandardViewModel
    {
        /// <summary>
        /// Set by ResetDates to the first day of the selected yard's inventory month; as a plain
        /// field it raises no change notification.
        /// </summary>
        public DateTime CurrentInventoryDateTime;
        /// <summary>
        /// When true, the yard load skips the overdue-roll and not-configured messages; it only has
        /// effect if set before the background load finishes.
        /// </summary>
        public bool SuppressCheckInventoryMessages { get; set; }

        public InventoryModel()
        {
            CurrentDateTime = DateTime.Now;
            // Default ToString of the construction time, so the text follows the current culture.
            CurrentDate = CurrentDateTime.ToString();
            // The handler is attached before the background load starts, so a child opened before
            // the callbacks run is seen by them.
            Opened += OpenedEvent;
            // Runs synchronously, so _multiyardLicense is set before any load callback reaches
            // CheckInventoryRoll.
            LoadLicenses();
            LoadYardList();
        }

        public DateTime CurrentDateTime
        {
            get
            {
                return _currentDateTime;
            }

            set
            {
                _currentDateTime = value;
                NotifyChanged();
            }
        }
        public String CurrentInventoryMonth
        {
            get { return _currentInventoryMonth; }
            set
            {
                _currentInventoryMonth = value;
                NotifyChanged();
            }
        }
        public String CurrentInventoryYear
        {
            get { return _currentInventoryYear; }
            set
            {
                _currentInventoryYear = value;
                NotifyChanged();
            }
        }
        public String CurrentInventoryDate
        {
            get { return _currentInventoryDate; }
            set
            {
                _currentInventoryDate = value;
                NotifyChanged();
            }
        }
        public String CurrentDate
        {
            get { return _currentDate; }
            set
            {
                _currentDate = value;
                NotifyChanged();
            }
        }
        public String CurrentInventoryDateDisplay
        {
            get { return _currentInventoryDateDisplay; }
            set
            {
                _currentInventoryDateDisplay = value;
                NotifyChanged();
            }
        }
        /// <summary>
        /// Built in ResetDates as M/01/yyyy text with the month not zero-padded, e.g. 2/01/2024.
        /// </summary>
        public String CurrentInventoryMonthBegin
        {
            get { return _currentInventoryMonthBegin; }
            set
            {
                _currentInventoryMonthBegin = value;
                NotifyChanged();
            }
        }
        public String CurrentInventoryMonthEnd
        {
            get { return _currentInventoryMonthEnd; }
            set
            {
                _currentInventoryMonthEnd = value;
                NotifyChanged();
            }
        }
        /// <summary>
        /// The month after the current inventory month, also set in ResetDates; December rolls into
        /// January of the next year.
        /// </summary>
        public String NewInventoryMonthBegin
        {
            get { return _newInventoryMonthBegin; }
            set
            {
                _newInventoryMonthBegin = value;
                NotifyChanged();
            }
        }
        public String NewInventoryMonthEnd
        {
            get { return _newInventoryMonthEnd; }
            set
            {
                _newInventoryMonthEnd = value;
                NotifyChanged();
            }
        }
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();
        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            // Replacing the collection raises no notification; the load adds to the existing
            // instance instead.
            set { _yardCollection = value; }
        }
        
        public YardListDataViewModel SelectedYard
        {
            get { return _selectedYard; }
            set
            {
                // A null yard is stored but the setter returns before dates are reset or a change
                // is raised, so the date properties keep the previous yard's values.
                _selectedYard = value;
                if (SelectedYard == null)
                    return;
                ResetDates();
                // Only the first attached child in this order is refreshed: negatives list, then
                // edit view, then status view.
                if (_negativesVm != null)
                    _negativesVm.LoadNegativeInventory();
                else if (_editVm != null && _editVm.InventoryView != null && _editVm.InventoryView.View != null)
                    _editVm.InventoryView.View.Refresh();
                else if (_statusVm != null && _statusVm.InventoryView != null && _statusVm.InventoryView.View != null)
                    _statusVm.InventoryView.View.Refresh();
                NotifyChanged();
            }
        }

        /// <summary>
        /// Derives every date string from the yard's month and year. For an inventory date of 1 Feb
        /// 2024: month begin 2/01/2024, month end 2/29/2024 through DaysInMonth, next month
        /// 3/01/2024 to 3/31/2024.
        /// </summary>
        private void ResetDates()
        {
            CurrentInventoryMonth = SelectedYard.CurrentInventoryMonth;
            CurrentInventoryYear = SelectedYard.CurrentInventoryYear;
            // The month and year strings are joined as month-01-year and parsed with the invariant
            // culture; text that does not parse throws out of the SelectedYard setter.
            CurrentInventoryDateTime = Convert.ToDateTime(CurrentInventoryMonth + "-01-" + CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture);
            CurrentInventoryDateDisplay = CurrentInventoryMonth + " " + CurrentInventoryYear;
            CurrentInventoryDate = (CurrentInventoryDateTime).ToString();
            CurrentInventoryMonthBegin = CurrentInventoryDateTime.Month + "/01/" + CurrentInventoryDateTime.Year;
            CurrentInventoryMonthEnd = CurrentInventoryDateTime.Month + "/" + DateTime.DaysInMonth(CurrentInventoryDateTime.Year, CurrentInventoryDateTime.Month) + "/" + CurrentInventoryDateTime.Year;
            NewInventoryMonthBegin = (CurrentInventoryDateTime.AddMonths(1)).Month + "/01/" + (CurrentInventoryDateTime.AddMonths(1)).Year;
            NewInventoryMonthEnd = (CurrentInventoryDateTime.AddMonths(1)).Month + "/" + DateTime.DaysInMonth((CurrentInventoryDateTime.AddMonths(1)).Year, (CurrentInventoryDateTime.AddMonths(1)).Month) + "/" + (CurrentInventoryDateTime.AddMonths(1)).Year;
        }

        /// <summary>
        /// Each call overwrites all three references, so only the one matching the sender's type
        /// stays set, and a sender of another type clears them all.
        /// </summary>
        public void OpenedEvent(object o, EventArgs e)
        {
            _negativesVm = o as InventoryNegativesListViewModel;
            _editVm = o as InventoryAdjustmentsEditViewModel;
            _statusVm = o as InventoryStatusViewModel;
        }

        private String _currentDate;
        private DateTime _currentDateTime;
        private String _currentInventoryDate;
        private String _currentInventoryDateDisplay;
        private String _currentInventoryMonth;
        private String _currentInventoryMonthBegin;
        private String _currentInventoryMonthEnd;
        private String _currentInventoryYear;
        private InventoryAdjustmentsEditViewModel _editVm;
        private bool _multiyardLicense;
        private InventoryNegativesListViewModel _negativesVm;
        private String _newInventoryMonthBegin;
        private String _newInventoryMonthEnd;
        private YardListDataViewModel _selectedYard;
        private InventoryStatusViewModel _statusVm;

        /// <summary>
        /// True only when a multi-yard reports license entry exists and reports HasLicense; a
        /// missing entry counts as unlicensed.
        /// </summary>
        private void LoadLicenses()
        {
            var multiyardlicense =
                YardOptions.LicenseList.FirstOrDefault(
                    t => t.SoftwareType == SoftwareModule.BackOfficeMultiYardReports);

            if (multiyardlicense != null && multiyardlicense.HasLicense)
            {
                _multiyardLicense = true;
                return;
            }
            _multiyardLicense = false;
        }

        /// <summary>
        /// Without the multi-yard license one roll check runs through Helper; with it every loaded
        /// yard is checked. A failure that carries a date warns that the roll is overdue, one
        /// without a date reports the month as not configured. Answering No to the warning closes
        /// this view model's view.
        /// </summary>
        void CheckInventoryRoll()
        {
            if (!_multiyardLicense)
            {
                var result = Helper.CheckInventoryRoll();
                if (!result.Success)
                {
                    if (result.CurrentInventoryDateTime.HasValue)
                    {
                        MessageBoxHelper.ShowWarning(
                            string.Format("Last inventory roll was over 2 months ago. Inventory roll is overdue and system performance may be affected."),
                            "Roll Inventory Disclaimer", MessageBoxButtons.YesNo, a =>
                            {
                                if (a.ModelMessageBox.Result == MessageBoxResults.No)
                                    Controller.CloseViewForModel(this);
                            });
                    }
                    else
                    {
                        MessageBoxHelper.Show("Current inventory month for this yard not configured.", "",
                                   MessageBoxButtons.Ok, MessageBoxImages.Error, null, 15, null, null,
                                   DispatcherPriority.ApplicationIdle);
                    }

                }
            }
            else
            {
                // Uses the ids now in YardCollection, so it depends on running after
                // CheckYardInventoryValid has filled the collection.
                var inventoryRoll = Helper.CheckInventoryRollMultiYard(YardCollection.Select(yd => yd.Id).ToList());
                if (inventoryRoll.Any(itm => !itm.Success))
                {
                    // One line per failing yard, each ending in CRLF, e.g. "North\r\nSouth\r\n",
                    // placed between the two sentences of the warning.
                    var yardstheseapply =
                        inventoryRoll.Where(item => !item.Success).Aggregate("",
                                                                             (current, item) =>
                                                                             current + (item.YardName + "\r\n"));
                       
                    MessageBoxHelper.ShowWarning(
                        "Last inventory roll for the following yards was over 2 months ago." + Environment.NewLine + yardstheseapply + "Inventory roll is overdue and system performance may be affected.",
                         "Roll Inventory Disclaimer",  MessageBoxButtons.YesNo, a =>
                         {
                             if (a.ModelMessageBox.Result == MessageBoxResults.No)
                                 Controller.CloseViewForModel(this);
                         });
                }
            }
        }

        /// <summary>
        /// The as cast yields null on a wrong response type as well as on a null result; either is
        /// replaced by PopulateNullResponse so the callback can read Success.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var proxy = new ServiceHelper();
            var response = proxy.Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            }
            return response;
        }

        private void LoadYardList()
        {
            // Stage one: the service call runs through AsyncWorker and the callback receives its
            // response afterwards.
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            // Keeps the first entry per Id, so ids [A, B, A]
                                            // become [A, B].
                                            var yardlist =
                                                response.Yards.GroupBy(y => y.Id).Select(y => y.First()).Select(
                                                    y => y.Id).ToList();
                                            // A movement edit view checks only the configured
                                            // yard; _editVm is set only if Opened fired before
                                            // this callback.
                                            if ((_editVm != null) && _editVm.IsMovementView)
                                            {
                                                var movementyard = new List<Guid> {YardOptions.YardId};
                                                CheckYardInventoryValid(movementyard);
                                            }
                                            else
                                            {
                                                CheckYardInventoryValid(yardlist);
                                            }
                                        }
                                        else
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                    }, this);
        }

        private static GetValidYardsForInventoryResponse GetValidYardsForInventory(GetValidYardsForInventoryRequest request)
        {
            var proxy = new ServiceHelper();
            var response = proxy.Call<IBackOfficeService>(service => service.GetValidYardsForInventory(request)) as GetValidYardsForInventoryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetValidYardsForInventoryResponse>();
            }
            return response;
        }

        private void CheckYardInventoryValid(List<Guid> yardlist)
        {
            // Stage two: asks which of the given yards are valid for inventory.
            AsyncWorker.Execute(() => GetValidYardsForInventory(new GetValidYardsForInventoryRequest
                                                                    {
                                                                        Yards = yardlist
                                                                    }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            // Valid yards are appended to whatever YardCollection
                                            // already holds.
                                            foreach (var item in response.ValidYards)
                                            {
                                                var yard = new YardListDataViewModel();
                                                Mapper.Map(item, yard);
                                                YardCollection.Add(yard);
                                            }
                                            // The roll check runs after the collection is filled
                                            // because the multi-yard path reads its ids.
                                            if (!SuppressCheckInventoryMessages)
                                                CheckInventoryRoll();
                                            
                                            // Child lists load before a yard is selected; the
                                            // selection then resets the dates and refreshes the
                                            // child.
                                            if (_editVm != null)
                                                _editVm.LoadInventoryList();
                                            if (_statusVm != null)
                                                _statusVm.LoadInventoryList(false);
                                            // A status view reselects the yard it loaded, other
                                            // screens start on the configured yard. If no yard
                                            // matches, SelectedYard becomes null and the setter
                                            // returns early.
                                            if (_statusVm == null)
                                                SelectedYard =
                                                    YardCollection.FirstOrDefault(yd => yd.Id == YardOptions.YardId);
                                            else if (_statusVm != null)
                                                SelectedYard =
                                                    YardCollection.FirstOrDefault(
                                                        yd => yd.Id == _statusVm.LoadedYardId);
                                        }
                                        else
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                    }, this);
        }
    }
}
