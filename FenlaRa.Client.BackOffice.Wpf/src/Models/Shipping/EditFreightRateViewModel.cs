/*
 * Drives an add or edit dialog for one freight rate. The constructor seeds
 * Model.FreightRateInformation with the given id, the contract and the current user, and adds Save
 * and Cancel actions. Only for an edit does it fetch the stored rate, which replaces the seeded
 * object as a whole. Save stamps LastModified and then saves the rate on a background worker. If
 * the save succeeds and a customer id was given, it also sends a customer-list update for the
 * rate. The last response received decides whether the view closes or an error is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Adds or edits one freight rate. A new rate keeps the id it was opened with and is tied to
    /// the given contract; a given customer is linked to the rate after it is saved.
    /// </summary>
    public class EditFreightRateViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// When this is set, the rate is linked to this one customer after a successful save. When
        /// it is null, that second service call is skipped.
        /// </summary>
        private readonly Guid? _customerId;

        public EditFreightRateViewModel(Guid id, bool isEdit, Guid? customerId = null, Guid? contractId = null)
        {
            _customerId = customerId;
            Labels = new EditFreightRateLabels();
            Model = new EditFreightRateModel { FreightRateId = id };
            Model.FreightRateInformation.Id = id;
            Model.FreightRateInformation.ContractHeadId = contractId;
            Model.FreightRateInformation.UserId = FenlaRaPrincipal.CurrentUserId;

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, execute: (a, o) => Save()));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, execute: (a, o) => Controller.CloseViewForModel(this)));

            // For an edit, a successful load assigns response.Rate to FreightRateInformation, so
            // the seeded contract id and user id are replaced by whatever the stored rate holds.
            if (isEdit) LoadRate(id);
        }

        public EditFreightRateLabels Labels { get; private set; }
        public EditFreightRateModel Model { get; private set; }

        private void LoadRate(Guid id)
        {
            AsyncWorker.Execute(
                () => new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRate(new GetFreightRateRequest { Id = id })) as GetFreightRateResponse ?? ServiceHelper.PopulateNullResponse<GetFreightRateResponse>(),
                response =>
                {
                    // On failure the seeded object stays in place. SuppressMessage lets the
                    // response hold back the error box.
                    if (response.Success) Model.FreightRateInformation = response.Rate;
                    else if (!response.SuppressMessage) MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        private void Save()
        {
            var rate = Model.FreightRateInformation;
            rate.LastModified = DateTime.Now;
            AsyncWorker.Execute(
                () =>
                {
                    var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveFreightRate(new SaveFreightRateRequest { Rate = rate })) as SaveFreightRateResponse ?? ServiceHelper.PopulateNullResponse<SaveFreightRateResponse>();
                    // The cast to BaseResponse gives both return paths of the lambda one type, so
                    // a single callback can handle either the save response or the update
                    // response.
                    if (!response.Success || !_customerId.HasValue) return (BaseResponse)response;
                    // The list sent to the service holds only the one customer id.
                    var request = new UpdateFreightRateCustomerListRequest { FreightRateId = rate.Id, CustomerIds = new List<Guid> { _customerId.Value } };
                    return new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateFreightRateCustomerList(request)) as UpdateFreightRateCustomerListResponse ?? ServiceHelper.PopulateNullResponse<UpdateFreightRateCustomerListResponse>();
                },
                response =>
                {
                    // Here response is the update response whenever a customer was linked. A
                    // failed update therefore keeps the view open, even though the rate itself was
                    // already saved.
                    if (response.Success) Controller.CloseViewForModel(this);
                    else if (!response.SuppressMessage) MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }
    }
}
