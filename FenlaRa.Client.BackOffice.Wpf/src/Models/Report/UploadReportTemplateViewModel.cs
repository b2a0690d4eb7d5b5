/*
 * Lets the user pick a .TRDX report file, reads its XML into a string and sends it to the
 * back-office service as the new definition of the report with the given id. The Upload action can
 * run only once a definition string has been loaded. LoadFileToDefinition calls
 * InvalidateAllActions after loading, so the button state is checked again. The upload runs
 * through AsyncWorker. On success it shows a status message and closes the view; on failure it
 * shows the error and leaves the view open.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using System.Xml;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class UploadReportTemplateViewModel : ViewModel
    {
        #region Fields

        private string _definitionString;
        private string _reportName;
        private Guid _reportId;

        #endregion

        #region Constructors

        public UploadReportTemplateViewModel(Guid reportId, string reportName)
        {
            _reportName = reportName;
            _reportId = reportId;

            // First throws if TextOptions holds no entry with this binding code, so each text
            // lookup here needs a matching entry. The can-execute lambda keeps Upload disabled
            // while _definitionString is null or empty.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UploadReportButton).Text, false,
                                            (a, o) =>
                                                {
                                                    Upload();
                                                }, (a, o) => (!String.IsNullOrEmpty(_definitionString))));

            // Closes without sending anything. The null can-execute leaves Cancel always
            // available.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CancelButton).Text, false,
                                            (a, o) =>
                                                {
                                                    Controller.CloseViewForModel(this);
                                                }, null, brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Kept out of Actions and exposed as a property, so the view binds the file lookup
            // button on its own.
            ReportSearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FileLookupButton).Text, false,
                                            (a, o) =>
                                            {
                                                TemplateLookup();
                                            });
        }

        #endregion

        public string ViewTitle
        {
            // Inserts the report name in place of the "<report>" placeholder. For example, the
            // text "Upload <report>" with the name "Sales" gives "Upload Sales".
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UploadReportTitle).Text.Replace("<report>", _reportName); }
        }

        public string SelectDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectReportDescription).Text; }
        }

        public ViewAction ReportSearchCommand { get; set; }

        public String FileName { get; set; }

        private void TemplateLookup()
        {
            var dialog = new System.Windows.Forms.OpenFileDialog
                             {
                                 Filter = "Report Files(*.TRDX)|*.TRDX"
                             };

            var result = dialog.ShowDialog();

            // Cancelling the dialog returns early and leaves FileName and any loaded definition as
            // they were.
            if (result != System.Windows.Forms.DialogResult.OK)
                return;

            // SafeFileName is the name without its folder and is only for display. The full path
            // in dialog.FileName is what gets loaded.
            FileName = dialog.SafeFileName;
            NotifyChanged("FileName");

            LoadFileToDefinition(dialog.FileName);
        }

        private void LoadFileToDefinition(String filePath)
        {
            // A path that does not exist returns silently, with no message.
            if (!System.IO.File.Exists(filePath))
            {
                return;
            }

            try
            {
                var document = new XmlDocument();
                // With the resolver set to null, the document loads without fetching external
                // resources.
                document.XmlResolver = null;
                document.Load(filePath);

                // An empty document leaves the earlier definition in place, and Upload stays
                // disabled if none was loaded before.
                if(string.IsNullOrEmpty(document.InnerXml))
                    return;

                _definitionString = document.InnerXml;

                InvalidateAllActions();
            }
            catch (Exception)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TemplateUploadFailureErrorMessage).Text, "");
            }
        }

        /// <summary>
        /// Falls back in the same way as other service calls: a null or wrongly typed result
        /// becomes the result of ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static EditReportDefinitionResponse EditReportDefinition(EditReportDefinitionRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService>(service => service.EditReportDefinition(request)) as EditReportDefinitionResponse;

            return response ?? ServiceHelper.PopulateNullResponse<EditReportDefinitionResponse>();
        }

        private void Upload()
        {
            // The request takes the whole document markup and the report id from the constructor.
            // This model and ModelStatus.Loading are passed to AsyncWorker along with the work and
            // the callback that handles its response.
            AsyncWorker.Execute(() => EditReportDefinition(new EditReportDefinitionRequest { Definition = _definitionString, ReportId = _reportId }),
                             response =>
                             {
                                 if (response.Success)
                                 {
                                     // The status message is queued at ApplicationIdle priority,
                                     // and the view closes right after.
                                     StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ReportTemplateUploadedMessage).Text, ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
                                     Controller.CloseViewForModel(this);
                                 }
                                 else
                                 {
                                     MessageBoxHelper.ShowError(response.FailureInformation);
                                 }
                             }, this, ModelStatus.Loading);
        }
    }
}
