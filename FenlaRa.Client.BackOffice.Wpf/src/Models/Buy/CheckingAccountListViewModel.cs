/*
 * Loads the checking accounts for a set of yards and a currency, shows them as
 * CheckingAccountButton tiles, and lets the user pick one or change an account's next check
 * number. The constructor stores the filters, creates the empty collection, registers the Select
 * and Cancel actions, and then starts the asynchronous load. The load's callback adds a button for
 * each account that maps successfully and wires that button's Alert to OnAlert. An EditCheckNumber
 * alert opens the Shared StringChange view, whose close handler parses the entry and writes it to
 * NextNo on the matching button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class CheckingAccountListViewModel : ViewModel, IViewModelExtended
    {
        private ObservableCollection<CheckingAccountButton> _checkingAccounts;
        private CheckingAccountButton _selectedCheckingAccount;
        private Guid? _currencyId;

        public CheckingAccountListViewModel(List<Guid> yardIds, Guid? currencyId = null)
        {
            YardIds = yardIds;
            CurrencyId = currencyId;
            
            // The collection must exist before LoadCheckingAccounts runs, because the load's
            // callback adds straight into it.
            InitializeCheckingAccountList();
            LoadActions();
            LoadCheckingAccounts();
        }

        private void InitializeCheckingAccountList()
        {
            CheckingAccounts = new ObservableCollection<CheckingAccountButton>();
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Select), false, (action, parameter) =>
            {
                // With nothing selected the view stays open and only a warning is shown; otherwise
                // the view closes with SelectedCheckingAccount still set.
                if (SelectedCheckingAccount == null)
                {
                    StatusMessageHelper.Show("No account selected.", ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                    return;
                }
                Controller.CloseViewForModel(this);

            }));
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Cancel), false, (action, parameter) =>
            {
                this.Cancel(null);
            }));
        }

        public ObservableCollection<CheckingAccountButton> CheckingAccounts
        {
            get
            {
                return _checkingAccounts;
            }
            set
            {
                _checkingAccounts = value;
                NotifyChanged("CheckingAccounts");
            }
        }

        public bool IsCancel { get; set; }

        public CheckingAccountButton SelectedCheckingAccount
        {
            get
            {
                return _selectedCheckingAccount;
            }
            set
            {
                _selectedCheckingAccount = value;
                NotifyChanged("SelectedCheckingAccount");
            }
        }

        public Guid? CurrencyId
        {
            get
            {
                return _currencyId;
            }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public List<Guid> YardIds { get; set; }

        private void LoadCheckingAccounts()
        {
            AsyncWorker.Execute(() =>
            {
                // When no currency was passed to the constructor, YardOptions.CurrencyId is sent
                // instead.
                var getCheckingAccountRequest = new GetCheckingAccountListRequest
                {
                    YardIds = YardIds,
                    CurrencyId = CurrencyId ?? YardOptions.CurrencyId
                };
                return GetCheckingAccountList(getCheckingAccountRequest);
            },
                response =>
                {
                    // A failed response leaves the list empty and shows nothing to the user.
                    // Accounts whose Map returns false are skipped and get no Alert handler.
                    if (response.Success)
                    {
                        foreach (var checkingAccount in response.CheckingAccounts)
                        {
                            var checkingAccountButton = new CheckingAccountButton();
                            if (checkingAccount.Map(checkingAccountButton))
                            {
                                checkingAccountButton.Alert += OnAlert;
                                CheckingAccounts.Add(checkingAccountButton);
                            }
                        }
                    }
                },this);
        }

        private void OnAlert(object sender, AlertEventArgs e)
        {
            // Only EditCheckNumber is handled; any other alert type is ignored.
            switch (e.AlertType)
            {
                case AlertType.EditCheckNumber:
                    EditCheckNumber(e.RefId);
                    break;
            }
        }

        private void EditCheckNumber(Guid checkAccountId)
        {
            // RefId carries the Id the button sent; an Id that is not in the list ends the edit
            // here without a message.
            var button = CheckingAccounts.FirstOrDefault(c => c.Id == checkAccountId);
            if (button == null)
            {
                return;
            }

            // The current number goes as invariant-culture text, together with the caption "Check
            // Number", to the Shared/StringChange action as a pair of strings.
            var nextNumber = button.NextNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
            const string controllerName = "Shared";
            const string actionName = "StringChange";
            var parameters = new Tuple<string, string>(nextNumber,"Check Number");
            var viewResultEventSinks = new ViewResultEventSinks();
            viewResultEventSinks.ViewClosed += (a, o) =>
            {
                int x;
                var stringChangeViewModel = o.ViewResult.Model as StringChangeViewModel;
                // If the view closes with a result of another type, or is cancelled, NextNo stays
                // unchanged.
                if (stringChangeViewModel == null || stringChangeViewModel.IsCancel)
                {
                    return;
                }
                // Only whole numbers pass: "1500" sets NextNo to 1500, while "15a" shows "Invalid
                // input." and keeps the old number. A leading sign is accepted, so "-5" is stored
                // as -5.
                if (!int.TryParse(stringChangeViewModel.Value, out x))
                {
                    StatusMessageHelper.Show("Invalid input.", ApplicationStatus.Ready,
                        DispatcherPriority.ApplicationIdle);
                    return;
                }

                // The button is looked up again by Id after the dialog closes instead of reusing
                // the earlier reference. If it is gone by then, the entry is dropped. Setting
                // NextNo also refreshes Text3.
                var localButton = CheckingAccounts.FirstOrDefault(c => c.Id == checkAccountId);
                if (localButton != null)
                {
                    localButton.NextNo = x;
                }

            };
            Controller.Action(controllerName, actionName, parameters, viewResultEventSinks);

            
        }


        /// <summary>
        /// Replaces a null or differently typed service result with
        /// ServiceHelper.PopulateNullResponse's response, so the load callback has an object whose
        /// Success it can read.
        /// </summary>
        private static GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request)
        {
            var service = new ServiceHelper();
            var response = service.Call<IBackOfficeService>(
                s => s.GetCheckingAccountList(request)) as GetCheckingAccountListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCheckingAccountListResponse>();
            }
            return response;
        }
    }
}
