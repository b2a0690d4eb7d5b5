/*
 * Lets the user scan a certificate image and saves it against an existing certificate record. The
 * constructor copies the selected certificate's fields into a new CertificateInformation and adds
 * Save and Close actions. Save checks for a scanned image and a certificate number, then sends the
 * record to the back-office service. Only when the service reports success does it upload the
 * image bytes, copy the image to the form directory and close the view. When the view closes, the
 * shared scanner collection is cleared and then the caller's callback runs.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class ScanCertificateViewModel : ScannerViewModel
    {
        /// <summary>
        /// Callback supplied by the creator of this view and run after the view closes. It may be
        /// null, and ClosedEvent checks for that.
        /// </summary>
        private Action _postCloseAction;

        /// <summary>
        /// Initialize must run before LoadActions. It hooks the Closed event and builds
        /// Certificate, which the Save action reads.
        /// </summary>
        public ScanCertificateViewModel(CertificateDataViewModel model, Action postCloseAction)
        {
            _postCloseAction = postCloseAction;
            RemoteScan = true;
            ImageOnly = true;
            Initialize(model);
            LoadActions();
        }

        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.ScanCert); } }
        public string Prompt { get { return Helper.GetTextOptionsText(TextBindingName.ScanCertPrompt); } }



        public CertificateLabels Labels { get; set; }
        public CertificateInformation Certificate { get; set; }

        
        

        /// <summary>
        /// Clears the scanner's shared view-model collection first and only then runs the caller's
        /// callback, so the callback sees the collection already empty.
        /// </summary>
        private void ClosedEvent(object o, EventArgs e)
        {
            //Clear the Collection
            ScannerObject.ViewModelCollection.Clear();
            if(_postCloseAction != null)
                _postCloseAction();
        }

        private void Initialize(CertificateDataViewModel model)
        {
            Closed += ClosedEvent;
            // The record keeps the source model's identity, customer, type, expiration, status and
            // number. It is stamped with the current user and the yard from YardOptions, and
            // IsScan is set to true. Status is stored as an int.
            Certificate = new CertificateInformation {Id = model.Id, CustomerId = model.CustomerId, UserId = FenlaRaPrincipal.CurrentUserId, CertificateTypeId = model.CertificateTypeId, ExpirationDate = model.ExpirationDate, IssuingYardId = YardOptions.YardId, IsScan = true, Status = (int) model.Status, CertificateNumber = model.CertificateNumber };
                

            Labels = new CertificateLabels();
            
            NotifyChanged("");
        }

        private void LoadActions()
        {
            // Save runs the validated save flow; Close closes the view without saving.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => SaveNew()));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this)));
        }

        /// <summary>
        /// This temp path and the form-directory path below share the same file name, so each copy
        /// overwrites the previous scan.
        /// </summary>
        private string GetScannedImagePath()
        {
            const string saveFileName = "fullImage.jpg";
            var scanImagePath = Path.Combine(Path.GetTempPath(), saveFileName);
            return scanImagePath;
        }

        /// <summary>
        /// Returns an empty string when no form directory is configured, and ScanToJpegger then
        /// skips its copy.
        /// </summary>
        private string GetJpeggerPdfPath()
        {
            const string saveFileName = "fullImage.jpg";
            return ComputerSettings.FormPdfDirectory != String.Empty
                ? Path.Combine(ComputerSettings.FormPdfDirectory, saveFileName)
                : String.Empty;
        }

        /// <summary>
        /// Copies the scanned image into the form directory and passes it to
        /// CertificateHelper.ScanPdf. A success result shows a status message, and any other result
        /// shows an error box. Any exception is only logged, so the caller still closes the view.
        /// </summary>
        private void ScanToJpegger()
        {
            try
            {
                var imageFile = GetScannedImagePath();
                var jpeggerPath = GetJpeggerPdfPath();
                if (imageFile == String.Empty || jpeggerPath == String.Empty) return;

                File.Copy(imageFile, jpeggerPath, true);

                var success = CertificateHelper.ScanPdf(Certificate.Id, Certificate.CertificateNumber, Certificate.CustomerId, jpeggerPath);
                if(success)
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ImageSavedSuccessfully), ApplicationStatus.Information);
                else
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ScanAttemptReturnedErrors));
                
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex.ToString(), CODE.Framework.Core.Utilities.LogEventType.Error);
            }
        }
        #region Save Certificate


        /// <summary>
        /// Turns a null result, whether from the call or from the cast, into a populated null
        /// response. The save callback can then read Success without a null check.
        /// </summary>
        static SaveCertificateResponse SaveCertificate(SaveCertificateRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCertificate(request)) 
                as SaveCertificateResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveCertificateResponse>();
            return response;
        }

        private void SaveNew()
        {
            // Both checks stop the save before any service call, showing a notification instead.
            if (IdImage == null)
            {
                Controller.Notification("No Image to save!");
                return;
            }

            if (string.IsNullOrEmpty(Certificate.CertificateNumber))
            {
                Controller.Notification("Certificate # required");
                return;
            }

            // The request carries the whole Certificate object. The callback receives the
            // response, and ModelStatus.Saving is passed along with this view model.
            AsyncWorker.Execute(() => SaveCertificate(new SaveCertificateRequest { Certificate = Certificate }), delegate(SaveCertificateResponse response) 
            { 
                if (response.Success)
                {
                    // Image steps run only after the record itself saved, so the upload uses the
                    // same Certificate.Id.
                    var bytes = Helper.GetByteArrayFromFile(ImageFullPath);

                    CertificateHelper.SaveCertificateImage(Certificate.Id, bytes);

                    ScanToJpegger();

                    Controller.CloseViewForModel(this);
                }
                else
                {
                    // On failure the view stays open and the image is neither uploaded nor copied,
                    // so the user can retry.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.Saving);
            
            
                
        }
        #endregion
    }
}
