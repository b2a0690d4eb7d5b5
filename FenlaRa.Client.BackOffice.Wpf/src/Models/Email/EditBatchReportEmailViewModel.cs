/*
 * Drives the screen that edits a batch report email: it loads or creates a record, lets the user
 * pick email lists, report templates and a quick date, saves the record, and sends it. The
 * constructors always run Initialize and then LoadActions, so the edit model and toolbar exist
 * before the Guid constructor starts its background load. Loading and saving go through the back
 * office service, and conversion helpers copy data between service information types and client
 * models. Sending renders each selected report template to a PDF and copies it to a server temp
 * area, then asks the server to mail the files as attachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Email.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Report.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EditBatchReportEmailViewModel : ViewModel
    {
        public EditBatchReportEmailViewModel()
        {
            Initialize();
            LoadActions();
        }

        /// <summary>
        /// Opens an existing record. The chained parameterless constructor builds an empty model
        /// first, and the record with this id fills it when the background fetch returns.
        /// </summary>
        public EditBatchReportEmailViewModel(Guid id)
            :
            this()
        {
            LoadDataAsync(id);
        }

        /// <summary>
        /// When isEdit is true, the empty model gets a freshly generated Id; when it is false, Id
        /// keeps the model's own default.
        /// </summary>
        public EditBatchReportEmailViewModel(bool isEdit)
            :
            this()
        {
            if (isEdit)
            {
                EditBatchReportEmailModel.BatchReportEmailModel.Id = Guid.NewGuid();
            }
        }

        public EditBatchReportEmailLabels EditBatchReportEmailLabels { get; set; }
        public EditBatchReportEmailModel EditBatchReportEmailModel { get; set; }
        /// <summary>
        /// Command for the email list picker, created in LoadActions with an empty caption.
        /// </summary>
        public ViewAction SelectEmailListsCommand { get; set; }
        public ViewAction SelectReportTemplatesCommand { get; set; }

        /// <summary>
        /// Wraps the id in a request and returns the service response; LoadDataAsync calls this on
        /// a background worker.
        /// </summary>
        public GetBatchReportEmailResponse GetBatchReportEmail(Guid id)
        {
            GetBatchReportEmailRequest request = new GetBatchReportEmailRequest
            {
                BatchReportEmailId = id,
            };
            return GetBatchReportEmail(request);
        }

        /// <summary>
        /// Returns (true, "Success") when every step works, otherwise (false, message) from the
        /// step that failed.
        /// </summary>
        public Tuple<bool, string> SendBatchReportEmail()
        {
            try
            {
                List<string> reportFileNameList = new List<string>();
                // One timestamp serves the whole send. It is month, day, four-digit year, 12-hour
                // hour, minute, second and ten-thousandths of a second, 18 digits in all, so a
                // template named Sales becomes Sales_ plus those 18 digits plus .pdf.
                var dateNow = DateTime.Now.ToString("MMddyyyyhhmmssffff");

                // Templates are handled one at a time. The first failure throws, so the remaining
                // templates are skipped and no email is requested.
                foreach (var reportTemplateTilte in EditBatchReportEmailModel.ReportTemplateTileCollection)
                {
                    string filename = string.Format("{0}_{1}.pdf", reportTemplateTilte.Name, dateNow);
                    reportFileNameList.Add(filename);

                    var viewModel = GetViewReportParameterViewModelFromTemplate(reportTemplateTilte, filename);
                    // The report is saved under the template's ReferenceId using the view model's
                    // parameters, which include the FILENAME entry that names the output file.
                    if (!Helper.SaveReportById(reportTemplateTilte.ReferenceId, viewModel.Parameters.ToList(), ""))
                    {
                        throw new ArgumentException(string.Format("Failed to save report: {0}.", filename));
                    }

                    //save the file to the server in the temp
                    if (!Helper.SaveFileToServerTemp(filename).Success)
                    {
                        throw new ArgumentException("Failed to save file to server.");
                    }
                }
                // Runs only after every template succeeded, and the attachment list holds exactly
                // the generated names. With no templates, the send is still requested with an
                // empty list and HasAttachments true.
                var response = EmailHelper.SendEmailFromServer(new EmailSendInformation
                    {
                        AttachmentFileNameList = reportFileNameList,
                        HasAttachments = true,
                        HasReferenceId = true,
                        ReferenceId = EditBatchReportEmailModel.BatchReportEmailModel.Id,
                        Subject = EditBatchReportEmailModel.BatchReportEmailModel.Subject,
                        Body = EditBatchReportEmailModel.BatchReportEmailModel.Body,
                    });
                if (!response.Success)
                {
                    throw new ArgumentException("Failed to send email from server. See log for details.");
                }
                return new Tuple<bool, string>(true, "Success");
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException becomes a failed result; any other exception escapes to
                // the caller.
                return new Tuple<bool, string>(false, ex.Message);
            }
        }

        /// <summary>
        /// Runs the send on AsyncWorker. When Item1 is false the tuple's message is shown as an
        /// error status; otherwise a localized success text is shown.
        /// </summary>
        public void SendBatchReportEmailAsync()
        {
            AsyncWorker.Execute(SendBatchReportEmail,
                response =>
                {
                    if (!response.Item1)
                    {
                        StatusMessageHelper.Show(response.Item2, ApplicationStatus.Error);
                        return;
                    }

                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SendingEmailSuccessful));
                }, this);
        }

        /// <summary>
        /// The whole BatchReportEmailModel is replaced first, because SetQuickDate, SetEmailLists
        /// and SetReportTemplateLists write into the current one. The quick date, email lists and
        /// templates are read from the information object, not from the converted model.
        /// </summary>
        public void SetBatchReportEmail(BatchReportEmailInformation batchReportEmailInformation)
        {
            var batchReportEmailModel = batchReportEmailInformation.ConvertToType<BatchReportEmailInformation, BatchReportEmailModel>();
            EditBatchReportEmailModel.BatchReportEmailModel = batchReportEmailModel;
            SetQuickDate(batchReportEmailInformation.QuickDateType);

            SetEmailLists(batchReportEmailInformation.EmailListInformationList.ConvertListType<EmailListInformation, EmailListButton>());
            SetReportTemplateLists(batchReportEmailInformation.ReportTemplateInformationList.ConvertListType<ReportTemplateInformation<ReportInformation>, ReportTemplateTile>());
        }

        /// <summary>
        /// The as cast turns a null result, or one of another type, into null, which is then
        /// replaced by the response from PopulateNullResponse.
        /// </summary>
        private static GetBatchReportEmailResponse GetBatchReportEmail(GetBatchReportEmailRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBatchReportEmail(request)) as GetBatchReportEmailResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBatchReportEmailResponse>();

            return response;
        }

        /// <summary>
        /// Same pattern as GetBatchReportEmail, applied to the save call; only Save uses it.
        /// </summary>
        private static SaveBatchReportEmailResponse SaveBatchReportEmail(SaveBatchReportEmailRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveBatchReportEmail(request)) as SaveBatchReportEmailResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveBatchReportEmailResponse>();

            return response;
        }

        /// <summary>
        /// Builds the parameter view model that SaveReportById consumes. The template's saved
        /// settings load first, then the editor's selected quick date overwrites the saved one and
        /// a FILENAME parameter carrying the generated name is appended.
        /// </summary>
        private ViewReportParameterViewModel GetViewReportParameterViewModelFromTemplate(ReportTemplateTile reportTemplateTile, string filename)
        {
            var obj = reportTemplateTile.ConvertToType<ReportTemplateTile, ReportTemplateInformation<ReportInformation>>();

            ViewReportParameterViewModel viewModel = new ViewReportParameterViewModel();
            viewModel.PopulateModelFromSavedReportTemplate(obj);
            viewModel.SelectedQuickDate = EditBatchReportEmailModel.SelectedQuickDate;
            viewModel.Parameters.Add(new ReportParameterViewModel
                    {
                        ParameterName = "FILENAME",
                        TextValue = filename,
                    });
            return viewModel;
        }

        /// <summary>
        /// Must run before anything else touches EditBatchReportEmailModel. Subscribing to Alert
        /// here lets quick date changes flow back through OnAlert.
        /// </summary>
        private void Initialize()
        {
            EditBatchReportEmailLabels = new EditBatchReportEmailLabels();

            EditBatchReportEmailModel = new EditBatchReportEmailModel
                {
                    QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>()
                };
            EditBatchReportEmailModel.Alert += OnAlert;
        }

        /// <summary>
        /// Adds Send Email, Save and Close actions, all at priority 10000, then creates the two
        /// picker commands with empty captions.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SendEmail),
                                       x => SendBatchReportEmailAsync(),
                                       icon: "CODE.Framework-Icon-Mail",
                                       priority: 10000));


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save),
                x => Save(),
                icon:"CODE.Framework-Icon-Save",
                priority:10000));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                                       x=>Controller.CloseViewForModel(this),
                                       icon:"CODE.Framework-Icon-ClosePane" ,
                                       priority:10000));

            SelectReportTemplatesCommand = new ViewAction("", a => SelectReportTemplates());
            SelectEmailListsCommand = new ViewAction("", a => SelectEmailLists());
        }

        /// <summary>
        /// Not awaited. On success the fetched record replaces the model through
        /// SetBatchReportEmail; otherwise the failure text is shown as an error status.
        /// </summary>
        private void LoadDataAsync(Guid id)
        {
            AsyncWorker.Execute(() => GetBatchReportEmail(id),
                response =>
                {
                    if (response.Success)
                    {
                        SetBatchReportEmail(response.BatchReportEmailInformation);
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                    }
                });
        }

        /// <summary>
        /// Only QuickDateChanged is handled. It copies the new selection's type into
        /// BatchReportEmailModel.QuickDateType via SetQuickDate, and a null selection leaves that
        /// type unchanged.
        /// </summary>
        private void OnAlert(object sender, AlertEventArgs alertEventArgs)
        {
            switch (alertEventArgs.AlertType)
            {
                case AlertType.QuickDateChanged:
                    if (EditBatchReportEmailModel.SelectedQuickDate != null)
                    {
                        SetQuickDate(EditBatchReportEmailModel.SelectedQuickDate.QdType);
                    }
                    break;
            }
        }

        /// <summary>
        /// Saves in the background through SaveHelper. The request is built from the current model,
        /// with its email lists and report templates converted to service types.
        /// </summary>
        private void Save()
        {
            AsyncWorker.Execute(() => SaveHelper.Save<BatchReportEmailModel>(EditBatchReportEmailModel.BatchReportEmailModel,
                batchReportEmailModel =>
                    SaveBatchReportEmail(
                        new SaveBatchReportEmailRequest
                            {
                                BatchReportEmailInformation = EditBatchReportEmailModel.BatchReportEmailModel.ConvertToType<BatchReportEmailModel,BatchReportEmailInformation>(),
                                EmailListInformationList = EditBatchReportEmailModel.BatchReportEmailModel.EmailListModelList.ConvertListType<EmailListModel, EmailListInformation>(),
                                ReportTemplateInformationList = EditBatchReportEmailModel.BatchReportEmailModel.ReportTemplateList.ConvertListType<ReportTemplateModel, ReportTemplateInformation<ReportInformation>>(),
                            }), true), saveInformation =>
                            {
                                // Only a successful SaveBatchReportEmailResponse shows the message
                                // and closes the view; any other outcome leaves the editor open
                                // and shows nothing here.
                                if (saveInformation.Response is SaveBatchReportEmailResponse && ((SaveBatchReportEmailResponse)saveInformation.Response).Success)
                                {
                                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SavedSuccessfully));
                                    Controller.CloseViewForModel(this);
                                }
                            }, this);
        }

        /// <summary>
        /// Opens the EmailListLookup view in multi-select mode, passing the Ids already in
        /// EmailListTileCollection. When it closes with an EmailListLookupViewModel, its
        /// SelectedEmailLists replace the current lists, with no cancel check.
        /// </summary>
        private void SelectEmailLists()
        {
            var sinks = new ViewResultEventSinks
                {
                    ViewClosed = (s, o) =>
                        {
                            if (o.ViewResult != null)
                            {
                                if (o.ViewResult.Model != null)
                                {
                                    var model = o.ViewResult.Model as EmailListLookupViewModel;

                                    if (model != null)
                                    {
                                        SetEmailLists(model.SelectedEmailLists);
                                    }
                                }
                            }
                        },
                };

            Controller.Action("Email", "EmailListLookup", new { IdList = EditBatchReportEmailModel.EmailListTileCollection.Select(e => e.Id).ToList(), NonSingleSelectionMode = true }, sinks);
        }

        /// <summary>
        /// Same flow for report templates through ReportTemplateLookup, but a lookup closed with
        /// IsCancel set leaves the current templates untouched.
        /// </summary>
        private void SelectReportTemplates()
        {
            var sinks = new ViewResultEventSinks
            {
                ViewClosed = (s, o) =>
                {
                    if (o.ViewResult != null)
                    {
                        if (o.ViewResult.Model != null)
                        {
                            var model = o.ViewResult.Model as ReportTemplateLookupViewModel;

                            if (model != null && !model.IsCancel)
                            {
                                SetReportTemplateLists(model.ReportTemplateLookupModel.SelectedReportTemplateTileList);
                            }
                        }
                    }
                },
            };

            Controller.Action("Report", "ReportTemplateLookup", new { IdList = EditBatchReportEmailModel.ReportTemplateTileCollection.Select(e => e.Id).ToList() }, sinks);
        }

        /// <summary>
        /// Replaces the whole email list collection rather than merging into it, so the lookup's
        /// selection must include every list to keep.
        /// </summary>
        private void SetEmailLists(IEnumerable<EmailListButton> emailListCollection)
        {
            var obj = emailListCollection.ConvertToObservableType<EmailListButton, EmailListModel>();
            EditBatchReportEmailModel.BatchReportEmailModel.EmailListModelList = obj;
        }

        /// <summary>
        /// Looks up the QuickDate entry of the given type; if none exists, neither QuickDateType
        /// nor the selection changes. The inequality check skips reassigning SelectedQuickDate when
        /// it already holds that entry, which is the case when OnAlert calls this.
        /// </summary>
        private void SetQuickDate(QuickDateType quickDateType)
        {
            var quickDate = EditBatchReportEmailModel.QuickDates.FirstOrDefault(qd => qd.QdType == quickDateType);
            if (quickDate != null)
            {
                EditBatchReportEmailModel.BatchReportEmailModel.QuickDateType = quickDateType;
                if (EditBatchReportEmailModel.SelectedQuickDate != quickDate)
                {
                    EditBatchReportEmailModel.SelectedQuickDate = quickDate;
                }
            }
        }

        /// <summary>
        /// Replaces the report template list with the given tiles converted to ReportTemplateModel.
        /// </summary>
        private void SetReportTemplateLists(IEnumerable<ReportTemplateTile> reportTemplateTileCollection)
        {
            var obj = reportTemplateTileCollection.ConvertToObservableType<ReportTemplateTile, ReportTemplateModel>();
            EditBatchReportEmailModel.BatchReportEmailModel.ReportTemplateList = obj;
        }
    }
}
