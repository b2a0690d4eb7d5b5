/*
 * Collects a code and an optional description for a new value of the user's second category list
 * and sends it to the back-office service in the background. The Save action stays disabled until
 * CodeValue holds non-whitespace text, and the CodeValue setter re-checks it on every edit. On
 * success the model sets Saved and closes its own view, so the opener can read Saved once the view
 * is gone. On failure the service's message is shown and the view stays open for another try.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Adds a new report tag (a value of the user's second category list); Saved tells the
    /// opener to reload its tags.
    /// </summary>
    public class CreateUserDefinedReportTagsViewModel : ViewModel
    {
        private string _codeValue;
        private string _description;

        public CreateUserDefinedReportTagsViewModel()
        {
            // The last lambda is the can-execute check. A code that is null, empty or only spaces
            // keeps Save disabled.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), (a, o) => !string.IsNullOrWhiteSpace(CodeValue)));
            Actions.Add(new CloseCurrentViewAction(this, Helper.GetTextOptionsText(TextBindingName.Cancel)));
        }

        public bool Saved { get; private set; }

        public string CodeValue
        {
            get { return _codeValue; }
            set
            {
                _codeValue = value;
                NotifyChanged("CodeValue");
                // Reruns the Save action's can-execute check after each edit; without it the
                // button would keep its earlier enabled state.
                InvalidateAllActions();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        private static AddUserDefinedListValueResponse AddUserDefinedListValue(AddUserDefinedListValueRequest request)
        {
            // A missing or differently typed call result is replaced by PopulateNullResponse, so
            // the callback in Save can read Success without a null check.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.AddUserDefinedListValue(request)) as AddUserDefinedListValueResponse ??
                   ServiceHelper.PopulateNullResponse<AddUserDefinedListValueResponse>();
        }

        private void Save()
        {
            // A description never typed (null) is sent as an empty string; a blank code cannot
            // reach here because Save is disabled.
            AsyncWorker.Execute(() => AddUserDefinedListValue(new AddUserDefinedListValueRequest
                {
                    ListValue = new UserDefinedListValueInformation { CodeValue = CodeValue, ReportDescription = Description ?? string.Empty },
                    UserListDefinedType = UserDefinedType.UserSecoundCategory
                }),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    // Set before closing, so Saved is already true when the view closes; Cancel
                    // closes without touching it, leaving it false.
                    Saved = true;
                    Controller.CloseViewForModel(this);
                }, this, ModelStatus.Loading);
        }
    }
}
