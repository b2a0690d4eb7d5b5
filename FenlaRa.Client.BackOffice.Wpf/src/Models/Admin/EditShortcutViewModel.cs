/*
 * Backs a WPF screen that creates a shortcut or edits an existing one, including which positions
 * it belongs to. The parameterless constructor asks the back-office service for the position list
 * and gives the model a fresh Guid, while the Guid constructor loads a stored shortcut and maps
 * its values and positions onto this model. Each position keeps the value it arrived with, so Save
 * sends the shortcut's own fields plus only the positions whose membership changed, then closes
 * the view when the service reports success. Service calls run through AsyncWorker, and their
 * results are applied in the completion callback. Icon bytes read from a chosen file are decoded
 * lazily into a frozen bitmap for display.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    #region Class: EditShortcutViewModel
    /// <summary>
    /// Edit Shortcuts view model
    /// </summary>
    public class EditShortcutViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        /// <summary>
        /// Cached bitmap built from IconImage on the first read of Image; reset to null whenever
        /// the bytes change so the next read decodes again.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage _image;
        private string _appPathOrUrl;
        private string _name;
        private byte[] _iconImage;
        private bool _isDisabled;

        #region Constructor: EditShortcutViewModel()
        /// <summary>
        /// Create a new Shortcut
        /// </summary>
        public EditShortcutViewModel()
        {
            // LoadMembers must run first because the load callback clears and fills Positions,
            // which would still be null otherwise.
            LoadMembers();
            LoadData();
        }
        #endregion

        #region Constructor: EditShortcutViewModel(Guid id)
        /// <summary>
        /// Edit Shortcut
        /// </summary>
        /// <param name="id"></param>
        public EditShortcutViewModel(System.Guid id)
        {
            LoadMembers();
            LoadData(id);
        }
        #endregion

        #region Method: LoadMembers()
        /// <summary>
        /// Set up members and commands
        /// </summary>
        private void LoadMembers()
        {
            // Created here so both load paths and Save can rely on a non-null collection even when
            // the service call fails.
            Positions = new System.Collections.ObjectModel.ObservableCollection<PositionDataViewModel>();
            // Each action delegate ignores its two arguments and simply calls one of this model's
            // private methods.
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Upload Icon", false, (a, o) => SearchAndUploadIcons(), null, "", "", "", 0, false, false, CODE.Framework.Wpf.Mvvm.ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Upload", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Pick File", false, (a, o) => SearchApplicationPath(), null, "", "", "", 0, false, false, CODE.Framework.Wpf.Mvvm.ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Attach", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Save", false, (a, o) => Save(), null, "", "", "", 0, false, false, CODE.Framework.Wpf.Mvvm.ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new CODE.Framework.Wpf.Mvvm.CloseCurrentViewAction(this, "Close", false, ""));
        }
        #endregion

        #region Method: LoadData()
        /// <summary>
        /// Loads the data.
        /// </summary>
        private void LoadData()
        {
            // GetShortcutPositionsResponse runs as the background work; the lambda receives its
            // result, and this model is passed as the one the work is for.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(GetShortcutPositionsResponse, (response) =>
            {
                if (response.Success)
                {
                    // A new Id is assigned only on success; after a failed load Id keeps its
                    // default of Guid.Empty.
                    Id = System.Guid.NewGuid();
                    Positions.Clear();
                    foreach (var position in response.Positions)
                    {
                        var vm = new PositionDataViewModel();
                        CODE.Framework.Core.Utilities.Mapper.Map(position, vm);
                        // Records the loaded membership as a baseline for Save; for example, a
                        // position loaded as true and then unticked becomes false against an
                        // original of true, so it is sent.
                        vm.OriginalShortcutIsInPosition = vm.ShortcutIsInPosition;
                        Positions.Add(vm);
                    }
                }
                else
                    Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Wraps the service call; if the call yields null or a response of another type, the value
        /// from PopulateNullResponse is returned instead, so the callback reads Success from that
        /// rather than from null.
        /// </summary>
        private static FenlaRa.Service.Contracts.BackOffice.GetShortcutPositionsResponse GetShortcutPositionsResponse()
        {
            var result = new Classes.ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>((service) => service.GetPositions(new FenlaRa.Service.Contracts.BackOffice.GetShortcutPositionsRequest())) as Service.Contracts.BackOffice.GetShortcutPositionsResponse;
            if (result == null)
                result = Classes.ServiceHelper.PopulateNullResponse<Service.Contracts.BackOffice.GetShortcutPositionsResponse>();
            return result;
        }
        #endregion


        #region Method: LoadData(System.Guid id)
        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="id">Id of shortcut</param>
        private void LoadData(System.Guid id)
        {
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
            {
                return GetShortcutAndPositionsResponse(new FenlaRa.Service.Contracts.BackOffice.GetShortcutAndPositionsRequest { ShortcutId = id });
            }, (response) =>
            {
                if (response.Success)
                {
                    Positions.Clear();
                    // extract the shortcut info first
                    CODE.Framework.Core.Utilities.Mapper.Map(response.Shortcut, this);
                    // Existing shortcuts carry their positions inside response.Shortcut, unlike
                    // the new-shortcut path, which reads response.Positions.
                    foreach (var position in response.Shortcut.Positions)
                    {
                        var vm = new PositionDataViewModel();
                        CODE.Framework.Core.Utilities.Mapper.Map(position, vm);
                        vm.OriginalShortcutIsInPosition = vm.ShortcutIsInPosition;
                        Positions.Add(vm);
                    }
                }
                else
                    Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        private static FenlaRa.Service.Contracts.BackOffice.GetShortcutAndPositionsResponse GetShortcutAndPositionsResponse(FenlaRa.Service.Contracts.BackOffice.GetShortcutAndPositionsRequest request)
        {
            var result = new Classes.ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>((service) => service.GetShortcutAndPositions(request)) as Service.Contracts.BackOffice.GetShortcutAndPositionsResponse;
            if (result == null)
                result = Classes.ServiceHelper.PopulateNullResponse<Service.Contracts.BackOffice.GetShortcutAndPositionsResponse>();
            return result;
        }
        #endregion


        #region Method: SearchApplicationPath()
        /// <summary>
        /// Searchs the application path.
        /// </summary>
        private void SearchApplicationPath()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            dlg.Filter = ("All files (*.*)|*.*");
            dlg.RestoreDirectory = true;
            dlg.ShowDialog();
            // The ShowDialog result is not checked; on cancel FileName is empty, File.Exists
            // returns false, and AppPathOrUrl stays unchanged.
            string fileName = dlg.FileName;
            if (System.IO.File.Exists(fileName))
            {
                // FullName stores the absolute path of the chosen file.
                AppPathOrUrl = new System.IO.FileInfo(fileName).FullName;
            }
        }
        #endregion

        #region Method: SearchAndUploadIcons()
        /// <summary>
        /// Searchs the and upload icons.
        /// </summary>
        private void SearchAndUploadIcons()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            dlg.Filter = ("All files (*.*)|*.*");
            dlg.RestoreDirectory = true;
            dlg.ShowDialog();
            string filePath = dlg.FileName;
            // A cancelled dialog leaves FileName empty, so the current icon is kept.
            if (System.String.IsNullOrEmpty(filePath))
                return;
            try
            {
                using (var fs = System.IO.File.OpenRead(filePath))
                {
                    var fsInfo = new System.IO.FileInfo(filePath);
                    // The buffer is sized from the file length, which is then cast to int for the
                    // Read count.
                    IconImage = new byte[fsInfo.Length];
                    fs.Read(IconImage, 0, (int)fsInfo.Length);
                }
                // Setting IconImage clears the cache and notifies IconImage; the cache is cleared
                // again once the bytes are read and Image is notified so the bound icon refreshes.
                _image = null;
                NotifyChanged("Image");
            }
            catch (System.Exception)
            {
                // Catches failures opening or reading the file; bytes that cannot be decoded do
                // not throw here but make Image return null through GetBitmapImage.
                Classes.Helpers.MessageBoxHelper.ShowError("The selected file is not a valid image file.", "Image Error");
            }
        }
        #endregion

        #region Method: Save()
        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            var request = new FenlaRa.Service.Contracts.BackOffice.SaveShortcutAndPositionsRequest();
            // first map the shortcut
            CODE.Framework.Core.Utilities.Mapper.Map(this, request.Shortcut);
            // Only toggled positions are added; for example, with three positions of which just
            // one changed, the request carries one position entry.
            foreach (var position in Positions)
            {
                if (position.ShortcutIsInPosition != position.OriginalShortcutIsInPosition)
                {
                    var info = new FenlaRa.Service.Contracts.BackOffice.ShortcutPositionInformation();
                    CODE.Framework.Core.Utilities.Mapper.Map(position, info);
                    request.Shortcut.Positions.Add(info);
                }
            }

            // ModelStatus.Saving is passed so the model's status reflects the save while the call
            // is in progress.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
            {
                return SaveShortcutAndPositionsResponse(request);
            },
                (response) =>
                {
                    // On success the view closes; on failure it stays open with the user's edits
                    // and shows the service's failure text.
                    if (response.Success)
                        CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
                    else
                        Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, CODE.Framework.Wpf.Mvvm.ModelStatus.Saving);
        }

        private static FenlaRa.Service.Contracts.BackOffice.SaveShortcutAndPositionsResponse SaveShortcutAndPositionsResponse(FenlaRa.Service.Contracts.BackOffice.SaveShortcutAndPositionsRequest request)
        {
            var result = new Classes.ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>((service) => service.SaveShortcutAndPositions(request)) as Service.Contracts.BackOffice.SaveShortcutAndPositionsResponse;
            if (result == null)
                result = Classes.ServiceHelper.PopulateNullResponse<Service.Contracts.BackOffice.SaveShortcutAndPositionsResponse>();
            return result;
        }
        #endregion

        #region Method: GetBitmapImage(byte[] imageData)
        /// <summary>
        /// Gets the bitmap image.
        /// </summary>
        /// <param name="imageData">The image data.</param>
        /// <returns></returns>
        private static System.Windows.Media.Imaging.BitmapImage GetBitmapImage(byte[] imageData)
        {
            // No icon bytes gives a null Image rather than an empty bitmap.
            if (imageData == null || imageData.Length == 0) return null;
            var image = new System.Windows.Media.Imaging.BitmapImage();
            using (var mem = new System.IO.MemoryStream(imageData))
            {
                // Rewinds the stream so decoding starts at the first byte.
                mem.Position = 0;
                image.BeginInit();
                image.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat;
                // OnLoad makes EndInit read the whole stream at once, which is required because
                // the MemoryStream is disposed when the using block ends.
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.UriSource = null;
                image.StreamSource = mem;
                try
                {
                    // Bad image data yields null rather than an exception.
                    image.EndInit();
                }
                catch (System.Exception) { return null; } // on failure, ignore this image
            }
            // Freezing makes the bitmap read-only and usable from threads other than the one that
            // created it.
            image.Freeze();
            return image;
        }
        #endregion


        #region Property: Id
        /// <summary>
        /// Unique Id for this model
        /// </summary>
        /// <value>The identifier.</value>
        public System.Guid Id { get; set; }
        #endregion

        #region Property: Image
        /// <summary>
        /// Image property
        /// </summary>
        /// <value>The image.</value>
        public System.Windows.Media.Imaging.BitmapImage Image
        {
            get
            {
                // When decoding returns null, the field stays null and every later read tries to
                // decode again.
                if (_image == null)
                    _image = GetBitmapImage(IconImage);
                return _image;
            }
        }
        #endregion

        #region Property: AppPathOrUrl
        /// <summary>
        /// Gets or sets the application path or URL.
        /// </summary>
        /// <value>The application path or URL.</value>
        public string AppPathOrUrl
        {
            get
            {
                return _appPathOrUrl;
            }
            set
            {
                _appPathOrUrl = value;
                NotifyChanged();
            }
        }
        #endregion

        #region Property: Name
        /// <summary>
        /// Name of shortcut
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                NotifyChanged();
            }
        }
        #endregion

        #region Property: IconImage
        /// <summary>
        /// Icon image raw byte content
        /// </summary>
        public byte[] IconImage
        {
            get
            {
                return _iconImage;
            }
            set
            {
                // Clearing the cache here makes the next Image read decode the new bytes; this
                // setter notifies only IconImage, not Image.
                _image = null;
                _iconImage = value;
                NotifyChanged();
            }
        }
        #endregion

        #region Property: IsDisabled
        /// <summary>
        /// Disabled
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                NotifyChanged();
            }
        }
        #endregion

        #region Property: Positions
        /// <summary>
        /// Position data
        /// </summary>
        /// <value>The positions.</value>
        public System.Collections.ObjectModel.ObservableCollection<PositionDataViewModel> Positions { get; set; }
        #endregion
    }
    #endregion
}
