/*
 * Collects image files chosen from disk, re-encodes each one as JPEG bytes and shows a preview of
 * it, then uploads the batch on request. Upload Pix writes each stored image into the mobile
 * pictures directory as numbered files and then makes the Jpegger call with the capture
 * information given at construction. A successful upload closes the view. Clear discards the
 * chosen images, and Cancel closes the view through the cancel path.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    #region Usings

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;

    using CODE.Framework.Wpf.Mvvm;

    #endregion

    public class MobileImagingViewModel : ViewModel, IViewModelExtended
    {
        #region Fields

        /// <summary>
        /// Passed unchanged to the Jpegger call after the files are written; nothing in this class
        /// modifies it.
        /// </summary>
        private JpeggerCameraCaptureInformation _captureInfo;

        #endregion

        #region Constructors and Destructors

        public MobileImagingViewModel(JpeggerCameraCaptureInformation captureInfo)
        {
            this._captureInfo = captureInfo;
            // ImageBatch holds the JPEG bytes that get uploaded, and Images holds the previews
            // that are shown. DirectoryLookup appends to both for each file it loads, and
            // ClearImages empties both.
            this.ImageBatch = new List<byte[]>();
            this.Images = new ObservableCollection<UploadImageData>();

            this.Actions.Add(
                new ViewAction(
                    "Upload Pix",
                    false,
                    (a, o) => { this.UploadPictures(); },
                    brushResourceKey: "CODE.Framework-Icon-RotateCamera"));

            this.Actions.Add(
                new ViewAction(
                    "Clear",
                    false,
                    (a, o) => { this.ClearImages(); },
                    brushResourceKey: "CODE.Framework-Icon-Discard"));

            this.Actions.Add(
                new ViewAction(
                    "Cancel",
                    false,
                    (a, o) => { ViewModelExtensions.Cancel(this); }));
            
            this.ImageSearchCommand = new ViewAction(
                "Directory Lookup",
                false,
                (a, o) => { this.DirectoryLookup(); });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Empties both lists, so a later upload sends none of the images chosen earlier.
        /// </summary>
        private void ClearImages()
        {
            this.ImageBatch.Clear();
            this.Images.Clear();

            this.NotifyChanged("");
        }

        public bool IsCancel { get; set; }

        /// <summary>
        ///     Gets or sets the Images.
        /// </summary>
        /// <value>
        ///     The Images.
        /// </value>
        public ObservableCollection<UploadImageData> Images { get; set; }

        /// <summary>
        ///     The image byte arrays.
        /// </summary>
        public List<byte[]> ImageBatch;

        /// <summary>
        ///     Gets or sets the image search command.
        /// </summary>
        public ViewAction ImageSearchCommand { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Cancelling the dialog returns with no change. Every chosen file is decoded and then
        /// saved again as JPEG, so a PNG or BMP file ends up as JPEG bytes in the batch.
        /// </summary>
        private void DirectoryLookup()
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
                                     {
                                         Filter = @"Image Files(*.JPEG;*.JPG;*.GIF;*.PNG;*.TIFF;*.BMP)|*.JPEG;*.JPG;*.GIF;*.PNG;*.TIFF;*.BMP",
                                         Multiselect = true
                                     };

            // Open file dialog box
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            foreach (var fileName in openFileDialog.FileNames)
            {
                // A file that cannot be read gets its own message box, and the loop moves on to
                // the remaining files.
                try
                {
                    var selectedImage = Image.FromFile(fileName);
                    byte[] imageBytes;

                    using (var memoryStream = new MemoryStream())
                    {
                        selectedImage.Save(memoryStream, ImageFormat.Jpeg);
                        imageBytes = memoryStream.ToArray();
                    }

                    this.ImageBatch.Add(imageBytes);

                    // Add the image to the preview list.
                    var imageSource = Helper.GetBitmapImageFromByteArray(imageBytes);

                    // The preview keeps only the file name, without its directory.
                    this.Images.Add(new UploadImageData { Image = imageSource, Name = Path.GetFileName(fileName) });
                }
                catch (System.Exception ex)
                {
                        MessageBoxHelper.Show("Could not read file from disk. Original error: " + ex.Message);
                    }
            }

            // Notified once after the loop rather than once per file.
            this.NotifyChanged("Images");
        }

        /// <summary>
        /// Writes every stored image to disk and then makes the Jpegger call; the files must be in
        /// place before that call.
        /// </summary>
        private void UploadPictures()
        {
            // An empty batch shows an alert and writes nothing.
            if (this.ImageBatch.Count == 0)
            {
                StatusMessageHelper.Show("No images to upload", ApplicationStatus.Alert);
                return;
            }

            try
            {
                var count = 0;

                // Null entries are skipped and use no number, so a batch of a, null, b is written
                // as MobileUpload0.jpg and MobileUpload1.jpg.
                foreach (var imagebyte in this.ImageBatch.Where(imagebyte => imagebyte != null))
                {
                    using (var image = Image.FromStream(new MemoryStream(imagebyte)))
                    {
                        // File names depend only on position, so every upload reuses the same
                        // names starting from MobileUpload0.jpg in the same directory.
                        image.Save(
                            ComputerSettings.MobilePicturesDirectory + @"\" + "MobileUpload" + count + ".jpg",
                            ImageFormat.Jpeg);
                    }

                    count++;
                }

                // Success shows a status message and closes the view. Failure shows a warning and
                // keeps the images for another try.
                if (!Jpegger.JpeggerCamera(this._captureInfo, false, false))
                {
                        StatusMessageHelper.Show("Failure uploading Images to Jpegger", ApplicationStatus.Warning);
                    }
                    else
                {
                        StatusMessageHelper.Show("Images Successfully Uploaded", ApplicationStatus.Information);
                        Controller.CloseViewForModel(this);
                    }
            }
            catch (System.Exception ex)
            {
                    // Any exception from writing the files or from the Jpegger call ends the
                    // upload with a message box. Files already written remain on disk, and the
                    // view stays open.
                    MessageBoxHelper.Show("Failed uploading images: " + ex.Message);
                }
        }

        #endregion
    }
}
