/*
 * Drives a back-office screen that lists currencies. On construction it creates the list model,
 * registers the toolbar actions and starts two background service loads: one for the currency list
 * and one for the yard's accounting system type. Each completed load writes its result into
 * CurrencyListModel, and the accounting system result decides whether the sync action is enabled.
 * Add and Edit open the Currency/Edit view, and the list reloads when that view closes. The
 * model's InvalidateActionsRequired alert makes every action re-evaluate whether it can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    public class CurrencyListViewModel : ViewModel
    {
        /// <summary>
        /// Initialize has to run first because the load callbacks and the action predicates all
        /// read CurrencyListModel.
        /// </summary>
        public CurrencyListViewModel()
        {
            Initialize();
            LoadActions();
            LoadData();
        }

        #region Properties, Public

        public CurrencyListModel CurrencyListModel { get; set; }

        /// <summary>
        /// This action is kept outside Actions and has no can-execute predicate, so Edit itself
        /// returns early when nothing is selected.
        /// </summary>
        public ViewAction EditCurrency { get; set; }

        public string ViewTitle => Helper.GetTextOptionsText(TextBindingName.Currency);

        #endregion

        #region Methods, Private

        private void Add()
        {
            // An empty Guid is passed here, where Edit passes the selected currency's Id.
            var result = Controller.Action("Currency", "Edit", new ArgumentSet<Guid>(Guid.Empty)).Result as ViewResult;
            // The list reloads only if the controller returns a ViewResult; any other result
            // leaves the list as it is when the view closes.
            if (result != null) result.ViewClosed += (s, e) => { LoadCurrencyList(); };
        }

        private void CurrencySync()
        {
            // The first delegate fetches the sync response in the background and the second
            // receives that response; success shows a localized message and failure shows
            // FailureInformation as an error status.
            AsyncWorker.Execute(() =>
            {
                var viewModel = new CurrencySyncViewModel();
                var response = viewModel.RunCurrencySync();
                return response;
            },
                response =>
                {

                    if (response.Success)
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.CurrencySyncSuccessful));
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                    }
                }, this, ModelStatus.Error);
        }

        private void Edit()
        {
            if (CurrencyListModel.SelectedCurrencyModel == null)
            {
                return;
            }

            var result = Controller.Action("Currency", "Edit", new ArgumentSet<Guid>(CurrencyListModel.SelectedCurrencyModel.Id)).Result as ViewResult;
            if (result != null) result.ViewClosed += (s, e) => { LoadCurrencyList(); };
        }

        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // A null or non-matching service result is replaced by PopulateNullResponse, so
            // callbacks can read Success without a null check.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse ?? ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            return response;
        }

        private static GetYardAccountingSystemResponse GetYardAccountingSystem(GetYardAccountingSystemRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetYardAccountingSystem(request)) as GetYardAccountingSystemResponse ?? ServiceHelper.PopulateNullResponse<GetYardAccountingSystemResponse>();
            return response;
        }

        private void Initialize()
        {
            CurrencyListModel = new CurrencyListModel();
            CurrencyListModel.Alert += OnCurrencyListModelAlert;
        }

        private void LoadActions()
        {
            // The sync action can run only while CanSyncCurrency is true, which SetCanCurrencySync
            // sets after the accounting system load succeeds. First throws if TextOptions has no
            // entry for the binding name.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CurrencySync), false, (a, o) => CurrencySync(), (a, o)=> CurrencyListModel.CanSyncCurrency, icon: "CODE.Framework-Icon-Sync"));
            // A null predicate is passed for Add and Cancel, while Edit is tied to having a
            // selection.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text, false, (a, o) => Add(), null, icon: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) => Edit(), (a,o) => CurrencyListModel.SelectedCurrencyModel != null, icon: "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => Controller.CloseViewForModel(this), null, icon: "CODE.Framework-Icon-ClosePane"));

            EditCurrency = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) => Edit());
        }

        private void LoadCurrencyList()
        {
            // The request carries no filter, and a failed response leaves the current list
            // untouched.
            AsyncWorker.Execute(() => GetCurrencyList(new GetCurrencyListRequest()), response =>
            {
                if (response.Success)
                {
                    SetCurrencyList(response.CurrencyList);
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                }
            }, this, ModelStatus.Error);

        }

        private void LoadData()
        {
            // Both loads start independently, so either may finish first; each one updates only
            // its own part of the model.
            LoadCurrencyList();
            LoadYardAccountingSystem();
        }

        private void LoadYardAccountingSystem()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetYardAccountingSystemRequest
                {
                    YardId = YardOptions.YardId
                };

                var response = GetYardAccountingSystem(request);
                return response;
            }, response =>
            {
                if (response.Success)
                {
                    // The type must be stored before SetCanCurrencySync, because that method reads
                    // it back from the model.
                    SetYardAccountingSystem(response.AccountingSystemType);
                    SetCanCurrencySync();
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                }
            }, this, ModelStatus.Error);
        }

        private void OnCurrencyListModelAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                // Only this alert type is handled, and any other alert is ignored.
                case AlertType.InvalidateActionsRequired:
                    InvalidateAllActions();
                    break;
            }
        }

        private void SetCanCurrencySync()
        {
            // For example, Self enables sync and any other accounting system type disables it.
            CurrencyListModel.CanSyncCurrency = CurrencyListModel.AccountingSystemType == AccountingSystemType.Self;
        }

        private void SetCurrencyList(IEnumerable<CurrencyInformation> currencyInformationList)
        {
            // The old collection is emptied and then replaced by a new one converted from the
            // service data.
            CurrencyListModel.CurrencyModelList.Clear();
            CurrencyListModel.CurrencyModelList = currencyInformationList.ConvertToObservableType<CurrencyInformation, CurrencyModel>();
        }

        private void SetYardAccountingSystem(AccountingSystemType accountingSystemType)
        {
            CurrencyListModel.AccountingSystemType = accountingSystemType;
        }

        #endregion
    }
}
