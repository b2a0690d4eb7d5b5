/*
 * Edits a single bill of lading that belongs to a computer settings profile. The constructor
 * stores both ids, starts with an empty bill of lading and loads the printer list for the given
 * machine. When the id is not empty, it also fetches the stored item. Save writes the two ids onto
 * the item, sends it to the back office service and reports success. The Save action closes the
 * view only when Save reports success.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using System.Collections.ObjectModel;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information;

    /// <summary>
    /// Edits one bill of lading of a computer profile; Guid.Empty as id starts a new one. The
    /// printers offered are those of the named machine (this one by default).
    /// </summary>
    public class BillOfLadingEditViewModel : ViewModel
    {
        public BillOfLadingEditViewModel(Guid id, Guid settingsid, string machineName = null)
        {
            Id = id;
            SettingsId = settingsid;
            // An empty object gives the bindings something to show for a new item; LoadData swaps
            // it for the stored one.
            BillOfLading = new LocalComputerSettingsBillOfLadingInformation();
            // A null or empty machine name falls back to the local computer's name.
            PrinterList = Helper.LoadPrinters(string.IsNullOrEmpty(machineName) ? Environment.MachineName : machineName);
            if (id != Guid.Empty)
            {
                LoadData();
            }

            // If Save fails, the error is shown and the view stays open, so the user can correct
            // the entry and try again.
            Actions.Add(new ViewAction("Save", false, (a, o) =>
            {
                if (Save())
                {
                    Controller.CloseViewForModel(this);
                }
            }, brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public Guid Id { get; set; }

        public Guid SettingsId { get; set; }

        public LocalComputerSettingsBillOfLadingInformation BillOfLading { get; set; }

        public ObservableCollection<PrinterInformation> PrinterList { get; set; }

        /// <summary>
        /// Saves the bill of lading under this model's Id and SettingsId.
        /// </summary>
        public bool Save()
        {
            // The model's ids are copied onto the item before every save, so they replace whatever
            // ids the loaded item carried.
            BillOfLading.Id = Id;
            BillOfLading.SettingsId = SettingsId;
            // Casting with "as" turns a reply of another type into null, and the ?? then falls
            // back to PopulateNullResponse, whose Success decides the outcome.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveBillOfLading(new SaveBillOfLadingRequest { BillOfLading = BillOfLading })) as SaveBillOfLadingResponse
                           ?? ServiceHelper.PopulateNullResponse<SaveBillOfLadingResponse>();
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return response.Success;
        }

        private void LoadData()
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBillOfLadingItem(new GetBillOfLadingItemRequest { Id = Id, SettingsId = SettingsId })) as GetBillOfLadingItemResponse
                           ?? ServiceHelper.PopulateNullResponse<GetBillOfLadingItemResponse>();
            // When the call succeeds but no item comes back, the empty object stays in place and
            // no error is shown.
            if (response.Success && response.BillOfLading != null)
            {
                BillOfLading = response.BillOfLading;
                // The BillOfLading setter raises no notification, so it is raised here by hand.
                NotifyChanged("BillOfLading");
            }
            else if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }
    }
}
