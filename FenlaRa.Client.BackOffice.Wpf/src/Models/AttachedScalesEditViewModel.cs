/*
 * Edits one attached scale, loading an existing one synchronously in the constructor or starting
 * from an empty AttachedScaleInformation. Save gives a new record a fresh id and ties it to the
 * settings id. It then sends the record to the back-office service and closes the view only on
 * success.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Edits one scale attached to a computer profile; Guid.Empty as id starts a new one. IsSaved
    /// tells the caller a save went through before the view closed.
    /// </summary>
    public class AttachedScalesEditViewModel : ViewModel
    {
        public AttachedScalesEditViewModel(Guid id, Guid settingsid)
        {
            Id = id;
            SettingsId = settingsid;
            AttachedScale = new AttachedScaleInformation();
            // Guid.Empty skips the load; if the load fails, the error is shown and the empty
            // record stays, so the view still opens.
            if (id != Guid.Empty)
            {
                var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAttachedScale(new GetAttachedScaleRequest { Id = id })) as GetAttachedScaleResponse
                               ?? ServiceHelper.PopulateNullResponse<GetAttachedScaleResponse>();
                if (response.Success)
                {
                    AttachedScale = response.AttachedScale;
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }

            Actions.Add(new ViewAction("Save", false, (a, o) => Save(), brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public Guid Id { get; set; }

        public Guid SettingsId { get; set; }

        public AttachedScaleInformation AttachedScale { get; set; }

        public bool IsSaved { get; set; }

        private void Save()
        {
            // A new scale gets its id only when saved; the Id property itself is not updated.
            AttachedScale.Id = Id == Guid.Empty ? Guid.NewGuid() : Id;
            AttachedScale.SettingsId = SettingsId;
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveAttachedScales(new SaveAttachedScalesRequest { AttachedScale = AttachedScale })) as SaveAttachedScalesResponse
                           ?? ServiceHelper.PopulateNullResponse<SaveAttachedScalesResponse>();
            // On failure the view stays open with the entered data so the user can retry, and
            // IsSaved stays false.
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }
            // Set before closing so code reacting to the close already sees it.
            IsSaved = true;
            Controller.CloseViewForModel(this);
        }
    }
}
