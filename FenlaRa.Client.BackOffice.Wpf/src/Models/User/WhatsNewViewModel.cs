/*
 * Shows release-note links for the versions passed in and lets the user switch the What's New
 * prompt on or off. On load it snapshots the computer's ShowWhatsNew setting and the database
 * version. On Close, if the checkbox differs from the snapshot, it updates the local setting and
 * saves it through the back-office service; only after that succeeds does it save the current
 * version as the last one seen. The view closes without waiting for either call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;


namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class WhatsNewViewModel : ViewModel
    {
        /// <summary>
        /// The setting's value at load, compared against ShowWhatsNew on exit to decide whether
        /// anything is saved.
        /// </summary>
        private bool _currentShowWhatsNew;
        private bool _showWhatsNew;


        public WhatsNewViewModel(List<String> versions)
        {       
            LoadActions();
            LoadData(versions);
        }


        public string CurrentVersion { get; private set; }
        public bool ShowWhatsNew
        {
            get { return _showWhatsNew; }
            set
            {
                // Returning on an equal value keeps the view from receiving change notifications
                // when nothing changed.
                if (value == _showWhatsNew) return;
                _showWhatsNew = value;
                NotifyChanged("ShowWhatsNew");
            }
        }
        public ViewActionLite GoToUrlCommand { get; set; }
        public List<ReleaseNotesLink> Links { get; private set; }
        public string PreviousVersion { get; private set; }


        

        private static SetLocalComputerSettingsShowWhatsNewResponse SetLocalComputerSettingsShowWhatsNew(SetLocalComputerSettingsShowWhatsNewRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SetLocalComputerSettingsShowWhatsNew(request)) as SetLocalComputerSettingsShowWhatsNewResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<SetLocalComputerSettingsShowWhatsNewResponse>();
            return response;
        }


        private static SetLocalComputerSettingsWhatsNewVersionResponse SetLocalComputerSettingsWhatsNewVersion(SetLocalComputerSettingsWhatsNewVersionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SetLocalComputerSettingsWhatsNewVersion(request)) as SetLocalComputerSettingsWhatsNewVersionResponse;

            if (response == null) response = ServiceHelper.PopulateNullResponse<SetLocalComputerSettingsWhatsNewVersionResponse>();
            return response;
        }

        private void Exit(IViewAction action, object parameter)
        {
            if (ShowWhatsNew != _currentShowWhatsNew)
            {
                // The in-memory setting changes at once, even if the service call below later
                // fails.
                ComputerSettings.ShowWhatsNew = ShowWhatsNew;                            
                AsyncWorker.Execute(() => SetLocalComputerSettingsShowWhatsNew(new SetLocalComputerSettingsShowWhatsNewRequest { Id = ComputerSettings.Id, ShowWhatsNew = ShowWhatsNew }),
                    showWhatsNewResponse =>
                    {
                        if (showWhatsNewResponse.Success) {
                            // The version is saved only after the flag was stored; either failure
                            // is shown as a status message and nothing is retried.
                            AsyncWorker.Execute(() => SetLocalComputerSettingsWhatsNewVersion(new SetLocalComputerSettingsWhatsNewVersionRequest { Id = ComputerSettings.Id, Version = CurrentVersion }),
                                whatsNewVersionResponse => {
                                    if (!whatsNewVersionResponse.Success) StatusMessageHelper.Show(whatsNewVersionResponse.FailureInformation);
                                });
                        }
                        else StatusMessageHelper.Show(showWhatsNewResponse.FailureInformation);
                    });
            }
            Controller.CloseViewForModel(this);
        }
        private void GoToUrl(object obj)
        {
            var releaseNotesLink = obj as ReleaseNotesLink;
            // Parameters that are not ReleaseNotesLink instances are ignored.
            if (releaseNotesLink == null) return;
            Process.Start(releaseNotesLink.Link);
        }

        private void LoadActions()
        {   
            Actions.Add(new ViewAction("Close", false, Exit) { IsDefault = true });
            GoToUrlCommand = new ViewActionLite(GoToUrl);     
        }
        private void LoadData(List<string> versions)
        {
            Links = new List<ReleaseNotesLink>();
            _currentShowWhatsNew = ComputerSettings.ShowWhatsNew;
            ShowWhatsNew = ComputerSettings.ShowWhatsNew;
            CurrentVersion = VersionHelper.GetDatabaseVersion();
            PreviousVersion = ComputerSettings.WhatsNewVersion;
                        
            // List.Reverse works in place, so the caller's list is reversed too, and the links
            // follow the reversed order.
            versions.Reverse();
            foreach (var version in versions)            
            { 
                // The version's dots are removed for the address, so version 4.2.1 yields the
                // segment vn421.
                Links.Add(new ReleaseNotesLink {Version = version, Link = string.Format("https://releases.example/release-notes/vn{0}/", version.Replace(".", string.Empty))});
            }
        }
    }
}
