/*
 * Backs a view that edits one language record. A non-empty id starts a GetLanguage call, and on
 * success its Language is mapped onto Id and Language. An empty id seeds a new record instead.
 * Save maps the model back into a SaveLanguageRequest and closes the view when the service reports
 * success. A failure in either call shows FailureInformation in an error box, and captions come
 * from TextOptions.TextList entries chosen by TextBindingName.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
    using System;
    using System.Linq;
    using System.Windows.Threading;

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class EditLanguageViewModel : ViewModel
    {
        public EditLanguageViewModel(Guid id)
        {
            // Loading starts before the actions are added; for an existing record, Id and Language
            // keep their initial values until the completion delegate maps the response.
            LoadLanguage(id);

            // Each caption is found with First, which throws InvalidOperationException if TextList
            // has no entry for that binding code.
            Actions.Add(
                new ViewAction(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save)
                               .Text,
                    false,
                    (a, o) =>
                    {
                        Save();
                    },
                    null,
                    icon: "CODE.Framework-Icon-Save"));

            Actions.Add(
                new ViewAction(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel)
                               .Text,
                    false,
                    (a, o) =>
                    {
                        // Cancel sends nothing to the service, so unsaved edits are dropped.
                        Controller.CloseViewForModel(this);
                    },
                    null,
                    icon: "CODE.Framework-Icon-ClosePane"));
        }

        public Guid Id { get; set; }

        public string Language { get; set; }

        public string NameDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClientName).Text; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BackOfficeLanguageEditViewTitle).Text; }
        }

        private static GetLanguageResponse GetLanguage(GetLanguageRequest request)
        {
            // The result is cast with as, so a null or differently typed result becomes null and
            // is replaced by what PopulateNullResponse builds rather than passed on as null.
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetLanguage(request)) as GetLanguageResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetLanguageResponse>();
            return response;
        }

        private static SaveLanguageResponse SaveLanguage(SaveLanguageRequest request)
        {
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.SaveLanguage(request)) as SaveLanguageResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveLanguageResponse>();
            return response;
        }


        private void LoadDefaults()
        {
            // An empty id means a new record, so the Guid generated here on the client is the Id
            // later sent with Save.
            Id = Guid.NewGuid();
            Language = string.Empty;
        }

        private void LoadLanguage(Guid id)
        {
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(
                    () => GetLanguage(
                        new GetLanguageRequest()
                        {
                            Id = id
                        }),
                     response =>
                     {
                         if (response.Success)
                         {
                             // The auto-properties raise no change events themselves, so
                             // NotifyChanged follows the mapping to make bound controls show the
                             // loaded values.
                             Mapper.Map(response.Language, this);
                             NotifyChanged();
                         }
                         else
                         {
                             MessageBoxHelper.ShowError(response.FailureInformation);
                         }
                     },

                    this);
            }
            else
            {
                LoadDefaults();
            }
        }


        private void Save()
        {
            var request = new SaveLanguageRequest();
            // The request is mapped before AsyncWorker runs, so it carries the values present at
            // the moment Save is invoked.
            Mapper.Map(this, request.Language);

            AsyncWorker.Execute(
                () => SaveLanguage(request),
                 response =>
                 {
                     if (response.Success)
                     {
                         // The view closes only after a successful save; on failure it stays open
                         // with the edits intact.
                         Controller.CloseViewForModel(this);
                     }
                     else
                     {
                         MessageBoxHelper.ShowError(response.FailureInformation);
                     }
                 },
                this);
        }
    }
}
