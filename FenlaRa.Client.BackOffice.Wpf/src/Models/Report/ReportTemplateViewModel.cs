/*
 * A dialog model for renaming a saved report template. It copies the template's name into an
 * editable Name and registers Cancel and Save actions. Cancel asks for a yes/no confirmation and,
 * on Yes, sets Canceled and closes the view. Save sends the template back to the back-office
 * service on a background worker, with only the name changed. On success it shows a notification
 * and closes; on failure it shows the failure text and stays open.
 */
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class ReportTemplateViewModel : ViewModel
    {

        #region Constructor

        /// <summary>
        /// savedReportTemplate must not be null, because its Name is read at once; the other fields
        /// are only read back when saving.
        /// </summary>
        public ReportTemplateViewModel(GenericReportTemplateInformation savedReportTemplate)
        {
            SavedReportTemplate = savedReportTemplate;
            Name = SavedReportTemplate.Name;

            Actions.Add(new ViewAction("Cancel", false, (a, o) => Cancel()));
            Actions.Add(new ViewAction("Save", false, (a, o) => SaveCommand()));
        }

        #endregion //Constructor

        #region public GenericReportTemplateInformation SavedReportTemplate { get; set; }

        public GenericReportTemplateInformation SavedReportTemplate { get; set; }

        #endregion //public GenericReportTemplateInformation SavedReportTemplate { get; set; }

        #region public bool Canceled { get; set; }
        /// <summary>
        /// Only CancelCommand sets this to true. A close after a successful save leaves it false,
        /// so it tells the two kinds of close apart.
        /// </summary>
        private bool _canceled;
        public bool Canceled
        {
            get { return _canceled; }
            set
            {
                _canceled = value;
                NotifyChanged("Canceled");
            }
        }
        #endregion //public bool Canceled { get; set; }

        #region public string Name { get; set; }
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }
        #endregion //public string Name { get; set; }

        #region public void Cancel()
        public void Cancel()
        {
            // Both texts are looked up with First, which throws if TextList has no entry for that
            // binding code. The view closes only in the callback on Yes; No leaves the view and
            // its edits as they are.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CloseConfirmationHeader).Text,
               TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CloseConfirmationMessage).Text,
               MessageBoxButtons.YesNo, MessageBoxImages.Question, delegate(MessageBoxResult x)
               {
                   if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                       CancelCommand();
               });
        }

        private void CancelCommand()
        {
            // Canceled is set before the view closes, so it already reads true when the close
            // happens.
            Canceled = true;
            Controller.CloseViewForModel(this);
        }
        #endregion //public void Cancel()

        #region SaveCommand

        private static SaveReportTemplateResponse SaveReportTemplate(SaveReportTemplateRequest request)
        {
            // The as-cast gives null if the call returns null or another type, and that null is
            // then replaced by ServiceHelper.PopulateNullResponse's result.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveReportTemplate(request)) as SaveReportTemplateResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveReportTemplateResponse>();

            return response;
        }

        private void SaveCommand()
        {
            // The request takes Id, ReferenceId, UserId, XmlString and YardId from
            // SavedReportTemplate, and only Name comes from this model's edited value.
            AsyncWorker.Execute(() => SaveReportTemplate(new SaveReportTemplateRequest { Id = SavedReportTemplate.Id, Name = Name, ReferenceId = SavedReportTemplate.ReferenceId, UserId = SavedReportTemplate.UserId, Xml = SavedReportTemplate.XmlString, YardId = SavedReportTemplate.YardId }),
                response =>
                    {
                        if (response.Success)
                        {
                            Controller.Notification("Save successful.");
                            // The view closes only after a successful save; on failure it stays open
                            // so the edits are kept and the user can retry.
                            Controller.CloseViewForModel(this);
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    },
                this, ModelStatus.InProgress);
        }
        #endregion

    }
}
