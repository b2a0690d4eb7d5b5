/*
 * Holds and shows the data and images read from an identification card scan for one customer, lets
 * the user rescan or crop a face from the full image, and uploads the images to the back-office
 * service. The constructor registers the model with ScannerObject and hooks its Closed event. If
 * the incoming scan failed and ComputerSettings.BuyActive is false, it sets up the scanner, clears
 * the fields and prompts for a card; otherwise it loads the given response. LoadScan fills the
 * properties and builds BitmapImages from reader bitmaps or image files. Save encodes the images
 * to JPEG bytes and sends them on a background worker, and closing unregisters the model from
 * ScannerObject.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media.Imaging;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using ScannerUtility;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Path = System.IO.Path;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerScanViewModel : ViewModel
    {
        #region "Properties/Vars"
        /// <summary>
        /// Assigned only in ScanInitialize, which the constructor calls only on the rescan path;
        /// PromptForScan and PerformScan dereference it, so they depend on ScanInitialize having
        /// run first.
        /// </summary>
        private Scanner _scan;
        /// <summary>
        /// Set by the constructor after the scan branch and sent with the images in Save; LoadScan
        /// does not read it.
        /// </summary>
        public Guid CustomerId;

        public ViewAction EditImageCommand { get; set; }
        /// <summary>
        /// Becomes true only after the service reports a successful save; the constructor resets it
        /// to false.
        /// </summary>
        public bool ScanAccepted { get; set; }
        /// <summary>
        /// Holds the scan outcome text: the failure message, or "SCANNED: " followed by any warning
        /// and the local time.
        /// </summary>
        public string Status { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NameSuffix { get; set; }
        public string IdNumber { get; set; }
        public string DateOfBirth { get; set; }
        public string IssueDate { get; set; }
        public string ExpirationDate { get; set; }
        public string EyeColor { get; set; }
        public string HairColor { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Sex { get; set; }
        /// <summary>
        /// Each image stays null when the scan supplied nothing for it, and ImageToByte turns null
        /// into an empty array.
        /// </summary>
        public BitmapImage ImageFull { get; set; }
        public BitmapImage ImageFace { get; set; }
        public BitmapImage ImageSignature { get; set; }
        /// <summary>
        /// The path properties are set only when an image is loaded from a file, not when the
        /// reader supplies a bitmap.
        /// </summary>
        public string ImageFullPath { get; set; }
        public string ImageFacePath { get; set; }
        public string ImageSignaturePath { get; set; }
        public string County { get; set; }
        /// <summary>
        /// These streams start empty and are replaced by GetFileStream results; the BitmapImages
        /// built from them use them as StreamSource.
        /// </summary>
        private MemoryStream _imageFullStream = new MemoryStream();
        private MemoryStream _imagefacestream = new MemoryStream();
        private MemoryStream _imagesignaturestream = new MemoryStream();
        /// <summary>
        /// Read by the Rescan action's can-execute check, so Rescan stays disabled until the first
        /// PerformScan finishes.
        /// </summary>
        public bool AllowActions { get; set; }

        public MemoryStream ImageFullStream
        {
            get { return _imageFullStream; }
            set { _imageFullStream = value; }
        }
        public MemoryStream ImageFaceStream
        {
            get { return _imagefacestream; }
            set { _imagefacestream = value; }
        }
        public MemoryStream ImageSignatureStream
        {
            get { return _imagesignaturestream; }
            set { _imagesignaturestream = value; }
        }
        #endregion

        public CustomerScanViewModel(Guid customerId, GetIdentifierInformationResponse scanResponse, bool remote = false)
        {
            // Registration comes before ScanInitialize, whose reuse check reads
            // ScannerObject.ViewModelCollection.
            ScannerObject.AddViewModel(this);
            Closed += ClosedEvent;
            // A failed response goes to LoadScan when BuyActive is true, and LoadScan then only
            // copies the failure text into Status.
            if (!scanResponse.Success && !ComputerSettings.BuyActive)
            {
                ScanInitialize();
                LoadDefaults();
                //This will prompt rescan if the initial scan failed
                PromptForScan();
                // Rescan exists only on this path; its can-execute returns AllowActions, which
                // PerformScan sets before calling InvalidateAllActions.
                Actions.Add(new ViewAction("Rescan", false, (a, o) =>
                {
                    PromptForScan();
                }, (a, o) => AllowActions, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-OpenFile"));
            }
            else
            {
                LoadScan(scanResponse);
            }
            CustomerId = customerId;
            ScanAccepted = false;
            // Accept Scan has no can-execute check, so it can save whatever images are present,
            // including none, which are sent as empty arrays.
            Actions.Add(new ViewAction("Accept Scan", false, (a, o) =>
            {
                Save();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction("Close", false, (a, o) =>
            {
                Close();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

            // Kept outside Actions so the view can bind it directly; its label comes from
            // Helper.GetTextOptionsText.
            EditImageCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) =>
            {
                EditImage();
            }, null);
        }
        #region "Helpers"
        public void ScanInitialize()
        {
            // An already initialized shared scanner is reused when any model is registered, so a
            // second scan view does not create another Scanner.
            if (ScannerObject.ViewModelCollection.Any() && ScannerObject.ScannerInitialized)
            {
                _scan = ScannerObject.Scan;
                return;
            }
            _scan = new Scanner(new ScannerInitializationRequest());


            // The failure message is shown from the completion callback after a 500 ms background
            // sleep; the "Done" string the work returns is not read.
            if (!_scan.Initialized.Success)
                AsyncWorker.Execute(() =>
                {
                    var response = "Done";
                    Thread.Sleep(500);
                    return response;
                },
                    response =>
                    {

                        StatusMessageHelper.Show("Scanner not initialized: " + _scan.Initialized.FailureInformation + " Please restart application after correcting.");
                    },
                    null, priority: ModelStatus.Busy);
        }

        private static SaveIdentificationImagesResponse SaveIdentificationImages(SaveIdentificationImagesRequest request)
        {
            // A null result is replaced by PopulateNullResponse so the caller in Save can read
            // Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveIdentificationImages(request)) as SaveIdentificationImagesResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveIdentificationImagesResponse>();
            }
            return response;
        }

        public void Save()
        {
            // ImageToByte runs here on the calling thread while the request is built, before the
            // background call starts.
            var request = new SaveIdentificationImagesRequest()
            {
                HomeYardNameId = YardOptions.YardId,
                Images =
                {
                    FullImage = ImageToByte(ImageFull),
                    FaceImage = ImageToByte(ImageFace),
                    SignatureImage = ImageToByte(ImageSignature),
                    CustomerId = CustomerId
                }
            };
            // On success the view closes with ScanAccepted set; on failure the error is shown and
            // the view stays open for another try.
            AsyncWorker.Execute(() => SaveIdentificationImages(request), response =>
            {
                if (response.Success)
                {
                    ScanAccepted = true;
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Only text fields are cleared; images, streams and paths keep whatever they held.
        /// </summary>
        public void LoadDefaults()
        {
            Status = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            NameSuffix = string.Empty;
            IdNumber = string.Empty;
            DateOfBirth = string.Empty;
            IssueDate = string.Empty;
            ExpirationDate = string.Empty;
            EyeColor = string.Empty;
            HairColor = string.Empty;
            Height = string.Empty;
            Weight = string.Empty;
            Address = string.Empty;
            City = string.Empty;
            Zip = string.Empty;
            State = string.Empty;
            Sex = string.Empty;
            County = string.Empty;
        }

        public void LoadScan(GetIdentifierInformationResponse response)
        {
            // On failure the other fields keep their previous values.
            if (!response.Success)
            {
                Status = response.FailureInformation;
                return;
            }

            // A success that still carries failure text keeps it as a note, for example "SCANNED:
            // <text> <time>".
            if (response.FailureInformation.Length > 0)
            {
                Status = "SCANNED: " + response.FailureInformation + " " + DateTime.Now;
            }
            else
            {
                Status = "SCANNED: " + DateTime.Now;
            }

            // Exceptions from reading files or decoding images are logged and reported
            // generically; properties assigned before the throw keep their new values.
            try
            {
                FirstName = response.ReaderInformation.FirstName;
                MiddleName = response.ReaderInformation.MiddleName;
                LastName = response.ReaderInformation.LastName;
                NameSuffix = response.ReaderInformation.NameSuffix;
                Address = response.ReaderInformation.Address;
                IdNumber = response.ReaderInformation.IdNumber;
                ExpirationDate = response.ReaderInformation.ExpirationDate;
                County = response.ReaderInformation.County;
                City = response.ReaderInformation.City;
                State = response.ReaderInformation.State;
                Zip = response.ReaderInformation.Zip;
                Height = response.ReaderInformation.Height;
                Weight = response.ReaderInformation.Weight;
                HairColor = response.ReaderInformation.HairColor;
                EyeColor = response.ReaderInformation.EyeColor;
                Sex = response.ReaderInformation.Sex;
                DateOfBirth = response.ReaderInformation.DateOfBirth;

                // A reader bitmap takes priority over a file path; in that case the stream and
                // path properties are left unchanged.
                if (response.ReaderInformation.ImageFullBitmap != null)
                {
                    ImageFull = response.ReaderInformation.ImageFullBitmap;
                }
                else if (response.ReaderInformation.ImageFull != null)
                {
                    ImageFullStream = GetFileStream(response.ReaderInformation.ImageFull);
                    ImageFullPath = response.ReaderInformation.ImageFull;
                    ImageFull = GetImageFromStream(ImageFullStream);
                }
                if (response.ReaderInformation.ImageFaceBitmap != null)
                {
                    ImageFace = response.ReaderInformation.ImageFaceBitmap;
                }
                else if (response.ReaderInformation.ImageFace != null)
                {
                    ImageFaceStream = GetFileStream(response.ReaderInformation.ImageFace);
                    ImageFacePath = response.ReaderInformation.ImageFace;
                    ImageFace = GetImageFromStream(ImageFaceStream);
                }
                // The signature has only the file path source, with no bitmap alternative.
                if (response.ReaderInformation.ImageSignature != null)
                {
                    ImageSignatureStream = GetFileStream(response.ReaderInformation.ImageSignature);
                    ImageSignature = GetImageFromStream(ImageSignatureStream);
                    ImageSignaturePath = response.ReaderInformation.ImageSignature;
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
                Controller.Notification("An error occurred");
            }
        }

        private void PromptForScan()
        {
            // Returns without a message when the scanner failed to initialize, because
            // ScanInitialize already reports that case.
            if (!_scan.Initialized.Success) return;
            // The prompt is shown after a 500 ms background sleep, with the model marked Busy
            // meanwhile.
            AsyncWorker.Execute(() =>
            {
                var response = "Done";
                Thread.Sleep(500);
                return response;
            }, response =>
            {
                MessageBoxHelper.Show("Please place card in tray to begin scan.",
                "", MessageBoxButtons.OKCancel, MessageBoxImages.Question, r =>
                {
                    // Cancel closes the whole scan view, not just the prompt.
                    if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                    {
                        PerformScan();
                    }
                    else
                    {
                        Controller.CloseViewForModel(this);
                    }
                });
            }, priority: ModelStatus.Busy);
        }

        private async void PerformScan()
        {
            GetIdentifierInformationResponse response;
            // Execution resumes here after the scanner finishes, then updates the model's
            // properties.
            response = await _scan.GetIdentifierInformation(new GetIdentifierInformationRequest()
            {
                AutoDetect = true,
                StateId = 0,
                RegionId = 0,
                AutoState = ComputerSettings.OcrScannerState
            });

            if (response.Success)
                LoadScan(response);
            else
                Status = response.FailureInformation;
            // AllowActions is set whether or not the scan succeeded, so Rescan becomes available
            // after any attempt.
            AllowActions = true;
            InvalidateAllActions();
            // The properties do not raise change notifications themselves; an empty property name
            // tells WPF bindings that all properties changed.
            NotifyChanged("");
        }

        byte[] GetByteArray(string imagePath)
        {
            // A null path yields an empty array rather than an exception.
            var photo = new byte[0];
            if (imagePath == null)
            {
                return photo;
            }
            using (var fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read))
            {
                photo = new byte[fs.Length];
                // The file is read with one Read call into an array sized from the stream length
                // cast to int.
                fs.Read(photo, 0, (int)fs.Length);
            }
            return photo;
        }

        public MemoryStream GetFileStream(string fileName)
        {
            // SetLength sizes the internal buffer so the file can be read straight into GetBuffer;
            // Position stays at 0, so a BitmapImage built from it reads from the start.
            var stream = new MemoryStream();
            using (var varStream = File.OpenRead(fileName))
            {
                stream.SetLength(varStream.Length);
                varStream.Read(stream.GetBuffer(), 0, (int)varStream.Length);
            }
            return stream;
        }

        public BitmapImage GetImageFromStream(MemoryStream stream)
        {
            var image = new BitmapImage();
            // StreamSource must be set between BeginInit and EndInit, and the stream is passed
            // without being disposed.
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }

        public byte[] ImageToByte(BitmapImage img)
        {
            // A null image gives an empty array, which Save sends for any missing image.
            if(img == null)
            {
                return new byte[0];
            }
            // The image is re-encoded as JPEG whatever format it was loaded from.
            var encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(img));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                // ToArray copies the bytes, so the returned array stays valid after the stream is
                // disposed.
                return stream.ToArray();
            }
        }

        private void EditImage()
        {
            // Cropping needs the full image; without it the command does nothing.
            if (ImageFull == null)
                return;
            // The full image goes to the Shared/CropImage action, and its result is handled in
            // GetCropClosed when that view closes.
            Controller.Action("Shared", "CropImage", new ActionParameter<BitmapImage>(ImageFull), new ViewResultEventSinks()
            {
                ViewClosed = GetCropClosed
            });
        }

        private void GetCropClosed(object sender, ViewResultEventArgs args)
        {
            var cropViewModel = args.ViewResult.Model as ImageCropViewModel;
            // A cancelled crop, a different model type or a missing crop leaves the face image
            // unchanged.
            if (cropViewModel == null || cropViewModel.IsCancel)
                return;

            if (cropViewModel.CroppedImage == null)
                return;

            // Only the face image is replaced; the full image and the face path keep their values.
            ImageFace = GetImageFromStream(new MemoryStream(cropViewModel.CroppedImage));
            // The change is announced explicitly because ImageFace is an auto-property.
            NotifyChanged("ImageFace");
        }

        #endregion

        public void Close()
        {
            Controller.CloseViewForModel(this);
        }

        public void ClosedEvent(object o, EventArgs e)
        {
            ScannerObject.RemoveViewModel(this);
            // Clearing CScanViewModelCollection removes every entry in it, not just this model.
            ScannerObject.CScanViewModelCollection.Clear();
        }
    }
}
