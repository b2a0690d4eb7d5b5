/*
 * Dialog that asks for confirmation and then resets reward points through the back-office service.
 * Its title and disclaimer come from the shared text list, and the disclaimer adds an extra
 * sentence only when a Yard license is held. Yes starts the reset asynchronously and closes the
 * dialog on success; Cancel is handed to the Cancel extension.
 */
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class ResetPointsViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// True only when the license list has a Yard entry and the first such entry has
        /// HasLicense; it is computed once, when the view model is created.
        /// </summary>
        readonly bool _multiYardAccess = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Yard) != null && YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Yard).HasLicense;

        #region Constructor
        public ResetPointsViewModel()
        {
            // Button captions come from TextOptions; First throws if the list has no entry for the
            // binding code.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yes).Text, false, (a, o) => Reset()));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-ClosePane"));
        }
        #endregion

        #region Properties
        public bool IsCancel { get; set; }

        public string ViewTitle
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ResetRewardPoints).Text;
            }
        }

        public string Disclaimer
        {
            // Fills the "<multiyard>" placeholder in the reset message: without Yard access it is
            // removed, and with access it becomes a space followed by the "may revert back" text.
            // For example, "Reset points.<multiyard>" becomes "Reset points." or "Reset points. "
            // plus that text.
            get { return _multiYardAccess == false ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ResetRewardPointsMessage).Text.Replace("<multiyard>", "") : TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ResetRewardPointsMessage).Text.Replace("<multiyard>", " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ResetRewardPointsMayRevertBackMessage).Text); }
        }
        #endregion

        #region Service Helpers

        private static ResetRewardsResponse ResetRewards(ResetRewardsRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.ResetRewards(request)) as ResetRewardsResponse;
            // Turns a null or mistyped result into a populated response so Reset can read Success
            // directly.
            return result ?? ServiceHelper.PopulateNullResponse<ResetRewardsResponse>();
        }

        #endregion

        #region Screen Actions

        private void Reset()
        {
            // Sends an empty request, so the reset scope is left to the service.
            AsyncWorker.Execute(() => ResetRewards(new ResetRewardsRequest()), response =>
            {
                if (response.Success)
                {
                    // The dialog closes only on success; on failure it stays open and shows the
                    // service's failure text.
                    Controller.CloseViewForModel(this);
                    return;
                }
                MessageBoxHelper.ShowError(response.FailureInformation, "");
            });
        }

        #endregion
    }
}
