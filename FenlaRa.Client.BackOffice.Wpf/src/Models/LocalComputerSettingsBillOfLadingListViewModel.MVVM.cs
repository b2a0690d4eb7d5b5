/*
 * Shows the bill-of-lading entries stored for one computer-settings record and lets the user add
 * or edit them. The constructor loads the list for SettingsId. It also registers an "Add" toolbar
 * action and an edit command, and both open the LocalComputerSettings/BillOfLadingEdit view. Each
 * time such a view closes, the list is fetched again from the back-office service, so the grid
 * reflects what was saved.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class BillOfLadingListViewModel : ViewModel
    {
        public string MachineName { get; set; }
        /// <summary>
        /// SettingsId is assigned before the load starts because the request is built from it.
        /// MachineName defaults to the local machine's name.
        /// </summary>
        public BillOfLadingListViewModel(Guid settingsId)
        {
            SettingsId = settingsId;
            LoadBillOfLadingList();

            Actions.Add(new ViewAction("Add", false, (a, o) => { AddBill(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000));
            Actions.Add(new CloseCurrentViewAction(this, "Close"));

            EditBillCommand = new ViewAction("Edit", false, (a, o) => { Edit(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000);
            MachineName = Environment.MachineName;
        }
        /// <summary>
        /// The chained constructor runs the other constructor in full first, so the passed
        /// machineName replaces the Environment.MachineName default.
        /// </summary>
        public BillOfLadingListViewModel(Guid settingsId, string machineName) : this(settingsId)
        {
            MachineName = machineName;
        }
        public ObservableCollection<BillOfLadingListDataViewModel> Bills
        {
            get { return _bills; }
            set { _bills = value; }
        } ObservableCollection<BillOfLadingListDataViewModel> _bills = new ObservableCollection<BillOfLadingListDataViewModel>();


        public ViewAction EditBillCommand { get; set; }

        public LocalComputerSettings.Models.LocalComputerSettingsDataViewModel Settings = new LocalComputerSettings.Models.LocalComputerSettingsDataViewModel();

        public ViewAction EditProfile { get; set; }
        public BillOfLadingListDataViewModel SelectedBill { get; set; }

        /// <summary>
        /// The id for the computer that is saving its settings, these settings are related to the devices and other settings the computer runs
        /// </summary>
        public Guid SettingsId { get; set; }

        #region Service Calls

        /// <summary>
        /// A null or wrongly typed service reply is swapped for a populated placeholder, so the
        /// caller can check Success without a null test.
        /// </summary>
        private static GetBillOfLadingListResponse GetBillOfLadingList(GetBillOfLadingListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetBillOfLadingList(request)) as GetBillOfLadingListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBillOfLadingListResponse>();
            return response;
        }
        #endregion
        private void AddBill()
        {
            // Guid.Empty as the id makes the edit view start a new bill under this SettingsId.
            // Returns of other types than ViewResult get no reload hook.
            var result = CODE.Framework.Wpf.Mvvm.Controller.Action("LocalComputerSettings", "BillOfLadingEdit", new { id = Guid.Empty, settingsId = SettingsId }).Result as ViewResult;
            if (result != null)
                result.ViewClosed += (s,e) => LoadBillOfLadingList();
        }
        private void Edit()
        {
            // With no row selected the command does nothing.
            if (SelectedBill != null)
            {
                var result = CODE.Framework.Wpf.Mvvm.Controller.Action("LocalComputerSettings", "BillOfLadingEdit", new { id = SelectedBill.Id, settingsId = SettingsId, machineName = MachineName }).Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) => LoadBillOfLadingList();
            }
        }
        private void LoadBillOfLadingList()
        {
            // The grid is emptied at once, before the asynchronous call, so old rows are not shown
            // while it runs. If the call fails, the grid stays empty and the failure text is shown
            // in an error box.
            Bills.Clear();
            AsyncWorker.Execute(() => GetBillOfLadingList(new GetBillOfLadingListRequest { SettingsId = SettingsId }), (response) =>
            {
                if (response.Success)
                {
                    foreach (LocalComputerSettingsBillOfLadingInformation billInfo in response.BillOfLadingList)
                    {
                        // Only Id, Name and Description are copied into each row.
                        Bills.Add(new BillOfLadingListDataViewModel { Id = billInfo.Id, Name = billInfo.Name, Description = billInfo.Description });
                    }
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);

            }, this, ModelStatus.Saving);
        }
    }
}
