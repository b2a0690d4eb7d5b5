/*
 * Loads all users into a multi-select list for a lookup dialog. The constructor adds a Select
 * action that sets Success and a Cancel action that sets IsCancel, and each action closes the
 * view. It then starts an asynchronous load from the security service. When the load succeeds,
 * every user becomes a row in Users, ordered by user name, and rows whose id matches an option's
 * GuidValue are also added to SelectedUsers. The caller inspects the two flags after the view has
 * closed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Lookup dialog for choosing several users. Users already in availableOptions (by GuidValue)
    /// start selected; the caller reads SelectedUsers when Success is true.
    /// </summary>
    public class UserLookupViewModel : ViewModel
    {
        public UserLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            AvailableOptions = availableOptions;
            Users = new ObservableCollection<UserDefinedValuesDataModel>();
            SelectedUsers = new ObservableCollection<UserDefinedValuesDataModel>();
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Select), false, (a, o) =>
            {
                Success = true;
                Controller.CloseViewForModel(this);
            }));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
            {
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }));
            // The load finishes later on the worker callback, so Users and SelectedUsers are still
            // empty when the constructor returns.
            LoadUsers();
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> Users { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> SelectedUsers { get; set; }

        public bool IsCancel { get; set; }

        public bool Success { get; set; }

        private void LoadUsers()
        {
            // A null result, or one that is not a GetUsersResponse, is replaced by
            // ServiceHelper.PopulateNullResponse, so the callback tests a response object rather
            // than null.
            AsyncWorker.Execute(() => new ServiceHelper().Call<ISecurityService>(service => service.GetUsers(new GetUsersRequest())) as GetUsersResponse ?? ServiceHelper.PopulateNullResponse<GetUsersResponse>(),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    foreach (var user in response.Users.OrderBy(u => u.UserName))
                    {
                        var model = new UserDefinedValuesDataModel { Id = user.Id, CodeValue = user.UserName };
                        Users.Add(model);
                        // A null AvailableOptions leaves nothing preselected. A selected row is
                        // the same instance that was added to Users, so a view that compares by
                        // reference finds it in both lists.
                        if (AvailableOptions != null && AvailableOptions.Any(o => o.GuidValue == user.Id))
                        {
                            SelectedUsers.Add(model);
                        }
                    }
                }, this);
        }
    }
}
