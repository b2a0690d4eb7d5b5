/*
 * Edits LeadsOnline export settings for the current yard and sends report data as a local file,
 * which can then be uploaded by FTP. Construction registers the view actions and, through
 * SetDefaults, immediately calls LoadData, which fetches the yard's settings and last transfer log
 * and maps them onto the model. Save maps the model back into a settings request. The Send Data
 * action saves first and calls SendData only if the save succeeds. SendData fetches the report
 * lines, writes them into ExportFolder and, unless TransferMethod is 0, passes the file to
 * UploadFiletoFtp. A successful upload calls SaveLog, and a successful log save reloads the data
 * so NewBeginDate moves forward.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LeadsOnline
{
    public class LeadsOnlineSendViewModel : ViewModel
    {
        private bool _isSecureFtp;
        private bool _isUnsecureFtp;
        private bool _isWebsite;
        /// <summary>
        /// Counts setter entries during one exclusive switch among the three transfer flags. While
        /// it is nonzero, the nested setters only store their value, and it returns to 0 after the
        /// third entry.
        /// </summary>
        private int _transferUpdated;

        public LeadsOnlineSendViewModel()
        {
            Actions.Add(new ViewAction("Save", execute: (a, o) => Save()));
            Actions.Add(new ViewAction("Send Data", execute: (a, o) => Save(true)));
            Actions.Add(new ViewAction("Test FTP Connection", execute: (a, o) => TestFtpConnection()));
            PathSearchCommand = new ViewAction("Path Lookup", execute: (a, o) => DirectoryLookup());
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));

            SetDefaults();
        }

        public DateTime EndDate { get; set; }

        public string ExportFolder { get; set; }

        public string FtpHost { get; set; }

        public bool IsAlabama { get; set; }

        public bool IsCityExempt { get; set; }

        public bool IsCommodityExempt { get; set; }

        public bool IsPriceExempt { get; set; }

        public bool IsSecureFtp
        {
            get { return _isSecureFtp; }
            set
            {
                // With the counter at 0, assigning either true or false sets TransferMethod to 1
                // and clears the other two flags. Trace: IsWebsite=false takes its else branch
                // (counter 2), then IsUnsecureFtp=false does too (counter 3, reset to 0), so the
                // counter is back at 0 when this value is stored.
                if (_transferUpdated == 0)
                {
                    TransferMethod = 1;
                    _transferUpdated++;
                    IsWebsite = false;
                    IsUnsecureFtp = false;
                    NotifyChanged("IsSecureFtp");
                    NotifyChanged("IsUnsecureFtp");
                    NotifyChanged("IsWebsite");
                }
                else
                {
                    _transferUpdated++;
                }
                _isSecureFtp = value;
                if (_transferUpdated == 3)
                {
                    _transferUpdated = 0;
                }
            }
        }

        public bool IsStateExempt { get; set; }

        /// <summary>
        /// Same switching scheme as IsSecureFtp, selecting TransferMethod 2.
        /// </summary>
        public bool IsUnsecureFtp
        {
            get { return _isUnsecureFtp; }
            set
            {
                if (_transferUpdated == 0)
                {
                    TransferMethod = 2;
                    _transferUpdated++;
                    IsWebsite = false;
                    IsSecureFtp = false;
                    NotifyChanged("IsSecureFtp");
                    NotifyChanged("IsUnsecureFtp");
                    NotifyChanged("IsWebsite");
                }
                else
                {
                    _transferUpdated++;
                }
                _isUnsecureFtp = value;
                if (_transferUpdated == 3)
                {
                    _transferUpdated = 0;
                }
            }
        }

        /// <summary>
        /// Same switching scheme as IsSecureFtp, selecting TransferMethod 0, for which SendData
        /// writes the file without uploading it.
        /// </summary>
        public bool IsWebsite
        {
            get { return _isWebsite; }
            set
            {
                if (_transferUpdated == 0)
                {
                    TransferMethod = 0;
                    _transferUpdated++;
                    IsSecureFtp = false;
                    IsUnsecureFtp = false;
                    NotifyChanged("IsSecureFtp");
                    NotifyChanged("IsUnsecureFtp");
                    NotifyChanged("IsWebsite");
                }
                else
                {
                    _transferUpdated++;
                }
                _isWebsite = value;
                if (_transferUpdated == 3)
                {
                    _transferUpdated = 0;
                }
            }
        }

        public string LastUploadFileName { get; set; }

        public DateTime NewBeginDate { get; set; }

        public DateTime NewEndDate { get; set; }

        public string Password { get; set; }

        public ViewAction PathSearchCommand { get; set; }

        public DateTime StartDate { get; set; }

        public string StoreId { get; set; }

        public DateTime TransferDate { get; set; }

        public string TransferLogUserName { get; set; }

        /// <summary>
        /// 0 is the website method (local file only), 1 is secure FTP and 2 is unsecure FTP. The
        /// flag setters keep it in step, and LoadData and SendData branch on it.
        /// </summary>
        public int TransferMethod { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Cancelling the dialog leaves ExportFolder unchanged. Otherwise the chosen path is stored
        /// and announced so the bound field refreshes.
        /// </summary>
        private void DirectoryLookup()
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            ExportFolder = dialog.SelectedPath;
            NotifyChanged("ExportFolder");
        }

        /// <summary>
        /// If the call yields null or another response type, the as-cast gives null and the object
        /// from PopulateNullResponse is used instead, so the caller can test Success directly. The
        /// other three service wrappers follow the same pattern.
        /// </summary>
        private static GetLeadsOnlineDataResponse GetLeadsOnlineData(GetLeadsOnlineDataRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetLeadsOnlineData(request)) as GetLeadsOnlineDataResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetLeadsOnlineDataResponse>();
            }
            return response;
        }

        private void LoadData()
        {
            AsyncWorker.Execute(() => GetLeadsOnlineData(new GetLeadsOnlineDataRequest { YardId = YardOptions.YardId }),
                response =>
                {
                    if (response.Success)
                    {
                        Mapper.Map(response.LeadsLog, this);
                        Mapper.Map(response.LeadsOnlineSettings, this);
                        // Only 1 and 2 are turned back into flags here; a value of 0 leaves
                        // IsWebsite as it already was. Setting a flag runs the switching logic,
                        // which writes the same TransferMethod back.
                        if (TransferMethod == 1)
                        {
                            IsSecureFtp = true;
                        }
                        else if (TransferMethod == 2)
                        {
                            IsUnsecureFtp = true;
                        }
                        // The next export range starts on the date the last logged transfer ended,
                        // with the time part removed.
                        NewBeginDate = response.LeadsLog.EndDate.Date;
                        // The empty property name asks bindings to refresh every property, which
                        // covers everything the two mappings wrote.
                        NotifyChanged("");
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, ModelStatus.Loading);
        }

        private static SaveLeadsOnlineSettingsResponse SaveLeadsOnlineSettings(SaveLeadsOnlineSettingsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveLeadsOnlineSettings(request)) as SaveLeadsOnlineSettingsResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveLeadsOnlineSettingsResponse>();
            }
            return response;
        }

        private void Save(bool sendData = false)
        {
            var request = new SaveLeadsOnlineSettingsRequest();
            Mapper.Map(this, request.LeadsOnlineSettings);
            // YardId is set after mapping so that the current yard replaces whatever the model
            // held.
            request.LeadsOnlineSettings.YardId = YardOptions.YardId;

            AsyncWorker.Execute(() => SaveLeadsOnlineSettings(request),
                response =>
                {
                    if (response.Success)
                    {
                        // Send Data goes through here so the settings are persisted before the
                        // report is built; if the save fails, the error is shown and nothing is
                        // sent.
                        if (sendData)
                        {
                            SendData();
                            return;
                        }
                        Controller.Notification("Settings Saved");
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, ModelStatus.Loading);
        }

        private static SaveLeadsOnlineLogResponse SaveLeadsOnlineLog(SaveLeadsOnlineLogRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveLeadsOnlineLog(request)) as SaveLeadsOnlineLogResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveLeadsOnlineLogResponse>();
            }
            return response;
        }

        private void SaveLog(string fileName)
        {
            // The nested initializer sets properties on the LeadsLog object the request already
            // holds; it does not create one. The logged range is NewBeginDate to NewEndDate, and
            // the reload on success reads the log back to set the next NewBeginDate.
            AsyncWorker.Execute(() => SaveLeadsOnlineLog(new SaveLeadsOnlineLogRequest
                {
                    LeadsLog =
                    {
                        UserId = FenlaRaPrincipal.CurrentUserId,
                        TransferDate = DateTime.Now,
                        EndDate = NewEndDate,
                        StartDate = NewBeginDate,
                        LastUploadFileName = fileName,
                        YardId = YardOptions.YardId
                    }
                }),
                response =>
                {
                    if (response.Success)
                    {
                        LoadData();
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }, this, ModelStatus.Loading);
        }

        private static GetLeadsOnlineReportResponse GetLeadsOnlineReport(GetLeadsOnlineReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetLeadsOnlineReport(request)) as GetLeadsOnlineReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetLeadsOnlineReportResponse>();
            }
            return response;
        }

        private void SendData()
        {
            var request = new GetLeadsOnlineReportRequest();
            Mapper.Map(this, request.LeadsOnlineReportInfo);
            request.LeadsOnlineReportInfo.YardId = YardOptions.YardId;

            // This call is made synchronously inside Save's completion callback, so the report
            // fetch and file writing complete before that callback returns.
            var response = GetLeadsOnlineReport(request);
            if (response.Success)
            {
                try
                {
                    string fileName;
                    // The Alabama name is StoreId followed by a day-month-year stamp and .csv, so
                    // a second send on the same day produces the same name. The other name adds
                    // hour, minute and second, where hh is a 12-hour clock; for example, StoreId
                    // 77 gives f_0_77_ followed by the MM_dd_yyyy_hhmmss stamp and .txt.
                    if (IsAlabama)
                    {
                        fileName = StoreId + DateTime.Now.ToString("ddMMyy") + ".csv";
                    }
                    else
                    {
                        fileName = "f_0_" + StoreId + "_" + DateTime.Now.ToString("MM_dd_yyyy_hhmmss") + ".txt";
                    }

                    var filePath = ExportFolder + "\\" + fileName;
                    // An existing file with the same name is deleted first, so even though the
                    // writer opens in append mode, the file holds only this report.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    using (var writer = new StreamWriter(filePath, true))
                    {
                        foreach (var line in response.CsvStringLineList)
                        {
                            // Write adds no line breaks, so each entry in CsvStringLineList must
                            // carry its own terminator.
                            writer.Write(line);
                        }
                        writer.Flush();
                    }

                    // Method 0 ends with the local file and saves no transfer log. The FTP methods
                    // log only after a successful upload.
                    if (TransferMethod == 0)
                    {
                        MessageBoxHelper.Show("File Created!", "", MessageBoxButtons.OK, MessageBoxImages.Information);
                    }
                    else
                    {
                        UploadFiletoFtp(filePath);
                    }
                }
                catch
                {
                    // Any failure while naming, deleting or writing the file is reported as a
                    // missing export folder. Upload errors are caught inside UploadFiletoFtp and
                    // show their own message.
                    MessageBoxHelper.Show("Could not save file, be sure export folder " + ExportFolder + " exists.", "", MessageBoxButtons.OK, MessageBoxImages.Information);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        private void SetDefaults()
        {
            ExportFolder = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            FtpHost = string.Empty;
            IsAlabama = false;
            // Setting IsWebsite to true at counter 0 runs the switch, so TransferMethod starts at
            // 0 with both FTP flags cleared.
            IsWebsite = true;
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            TransferDate = DateTime.Now;
            TransferLogUserName = string.Empty;
            NewBeginDate = DateTime.Today;
            NewEndDate = DateTime.Today;
            // LoadData runs last so that, when the service call succeeds, the stored settings and
            // log overwrite these defaults.
            LoadData();
        }

        private void TestFtpConnection()
        {
            try
            {
                var request = (FtpWebRequest)WebRequest.Create(FtpHost);
                // Listing the directory is a round trip that succeeds only when the server accepts
                // the credentials.
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Credentials = new NetworkCredential(UserName, Password);
                request.GetResponse();
                MessageBoxHelper.Show("FTP successfully connected", "FTP Test Connection", MessageBoxButtons.OK, MessageBoxImages.Information);
            }
            catch
            {
                MessageBoxHelper.Show("FTP Connection Failed. Please re-try with proper credentials", "FTP Error Connection", MessageBoxButtons.OK, MessageBoxImages.Hand);
            }
        }

        private void UploadFiletoFtp(string filePath)
        {
            try
            {
                // The file is read back as text and re-encoded as UTF-8, and ContentLength is set
                // from that byte count rather than the size on disk.
                var fileName = new FileInfo(filePath).Name;
                var reader = new StreamReader(filePath);
                var fileContents = Encoding.UTF8.GetBytes(reader.ReadToEnd());
                reader.Close();

                // The target is FtpHost, a slash and the bare file name, so a FtpHost that already
                // ends in a slash yields a double slash.
                var request = (FtpWebRequest)WebRequest.Create(FtpHost + "/" + fileName);
                // KeepAlive false closes the control connection after this single request.
                request.KeepAlive = false;
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(UserName, Password);
                request.ContentLength = fileContents.Length;

                var requestStream = request.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();

                var response = (FtpWebResponse)request.GetResponse();
                response.Close();

                // The log is saved only after the server response arrives, and the success message
                // then reports the status read from that response.
                SaveLog(fileName);
                MessageBoxHelper.Show("File uploaded successfully to FTP site.\n Status " + response.StatusDescription, "FTP Upload", MessageBoxButtons.OK, MessageBoxImages.Information);
            }
            catch
            {
                MessageBoxHelper.Show("Could not upload the file to Ftp", "FTP Upload Error Message", MessageBoxButtons.OK, MessageBoxImages.Hand);
            }
        }
    }
}
