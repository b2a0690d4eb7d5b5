/*
 * Offers a choice of download sources for the application and launches the chosen one. The
 * constructor starts LoadData, which fetches system variables from the back-office service, copies
 * the values of types 1 and 2 into ServerUpdatePath and WebUpdateUrl, and adds one option per
 * source to DownloadOptions. SelectDownloadCommand then calls Download, which starts the selected
 * option's Description as a process and shuts the application down.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class DownloadAppViewModel : ViewModel
    {
        private ObservableCollection<SelectDowloadDataModel> _downloadOptions = new ObservableCollection<SelectDowloadDataModel>();


        public DownloadAppViewModel()
        {
            // LoadData only starts the request, so DownloadOptions is still empty when the
            // constructor finishes and the options appear when the response arrives.
            LoadData();
            SelectedDownload = null;

            SelectDownloadCommand = new ViewAction("Select Download Method", execute: (a, o) => Download());
        }


        public string ServerUpdatePath { get; set; }
        public string WebUpdateUrl { get; set; }
        public SelectDowloadDataModel SelectedDownload { get; set; }


        public ObservableCollection<SelectDowloadDataModel> DownloadOptions
        {
            get { return _downloadOptions; }
            set { _downloadOptions = value; }
        }

        public ViewAction SelectDownloadCommand { get; set; }


        #region Data Methods

        private void LoadData()
        {
            AsyncWorker.Execute(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetSystemVariables(new GetSystemVariablesRequest())) as GetSystemVariablesResponse, response =>
            {
                    // On failure nothing is added, so the list stays empty and the command has
                    // nothing to select.
                    if (response.Success)
                    {
                        var path = response.SystemVariables.FirstOrDefault(s=>s.VariableType == 1);
                        if (path != null)
                            ServerUpdatePath = path.Value;

                        var webSite = response.SystemVariables.FirstOrDefault(s => s.VariableType == 2);
                        if (webSite != null)
                            WebUpdateUrl = webSite.Value;

                        // Both options are added on success even if a variable was missing. The
                        // option then carries whatever the property held, which is null on first
                        // load.
                        DownloadOptions.Add(new SelectDowloadDataModel{Name = "Server Based", Description = ServerUpdatePath});
                        DownloadOptions.Add(new SelectDowloadDataModel{Name = "Web Based", Description = WebUpdateUrl});

                        NotifyChanged();
                    }
                    else MessageBoxHelper.ShowError(response.FailureInformation);

            }, this);
        }

        #endregion

        #region Private Methods

        private void Download()
        {
            if (SelectedDownload == null) return;

            try
            {
                Process.Start(new ProcessStartInfo(SelectedDownload.Description));
                // Shutdown is reached only when Process.Start did not throw. On an exception the
                // application stays open, and the error is logged and shown.
                Application.Current.Shutdown();
            }
            catch (Exception e)
            {
                LoggingMediator.Log(e, LogEventType.Exception);
                MessageBoxHelper.Show("Error starting download. Please try again");
            }
        }

        #endregion
    }
}
