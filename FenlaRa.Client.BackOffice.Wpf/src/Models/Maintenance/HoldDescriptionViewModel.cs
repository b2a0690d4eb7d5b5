/*
 * Edits the hold descriptions kept by the back-office service. The constructor registers Save and
 * Close, then loads the descriptions synchronously into TicketDescriptionList, so the service is
 * called while the view model is built. Save maps every entry back to HoldDescriptionInformation
 * and sends the whole list in one background request.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
    public class HoldDescriptionViewModel : ViewModel
    {

        #region Properties

        /// <summary>
        /// A plain List that is replaced on each load, so adding or removing items raises no
        /// collection change notification.
        /// </summary>
        public List<HoldDescriptionDataViewModel> TicketDescriptionList { get; set; }

        #endregion

        #region Constructors

        public HoldDescriptionViewModel()
        {
            Actions.Add(new ViewAction("Save", execute: delegate { SaveDescriptions(); }, brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
            // Runs after the actions are registered, so Save and Close exist even when loading
            // fails.
            LoadDescriptions();
        }

        #endregion

        #region Private Methods

        private static GetHoldDescriptionsResponse GetHoldDescriptions(GetHoldDescriptionsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetHoldDescriptions(request)) as GetHoldDescriptionsResponse ??
                ServiceHelper.PopulateNullResponse<GetHoldDescriptionsResponse>();

            return response;
        }

        private static SaveHoldDescriptionsResponse SaveHoldDescriptions(SaveHoldDescriptionsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveHoldDescriptions(request)) as SaveHoldDescriptionsResponse ??
                ServiceHelper.PopulateNullResponse<SaveHoldDescriptionsResponse>();

            return response;
        }

        /// <summary>
        /// Each loaded item copies only Id and Description. On a failed response the list stays
        /// empty and, unlike saving, no error is shown.
        /// </summary>
        private void LoadDescriptions()
        {
            TicketDescriptionList = new List<HoldDescriptionDataViewModel>();

            var response = GetHoldDescriptions(new GetHoldDescriptionsRequest());

            if (response.Success)
            {
                foreach (var information in response.HoldDescriptions)
                {
                    var model = new HoldDescriptionDataViewModel
                    {
                        Id = information.Id,
                        Description = information.Description
                    };
                    TicketDescriptionList.Add(model);
                }
            }
        }

        /// <summary>
        /// Every entry is sent, changed or not, while the model shows the Saving status.
        /// </summary>
        private void SaveDescriptions()
        {
            AsyncWorker.Execute(() =>
            {
                var descriptions = new List<HoldDescriptionInformation>();

                foreach (var model in TicketDescriptionList)
                {
                    var information = new HoldDescriptionInformation();

                    Mapper.Map(model, information);

                    descriptions.Add(information);
                }


                return SaveHoldDescriptions(new SaveHoldDescriptionsRequest { HoldDescriptions = descriptions });
            },
                response =>
                {
                    // Only failures are reported; a successful save shows nothing.
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Saving);
        }

        #endregion
    }
}
