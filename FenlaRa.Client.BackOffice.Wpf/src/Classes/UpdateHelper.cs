using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Works out which updates the database needs, from the client, server and database versions,
    /// and reports them through OnUpdateCheckComplete.
    /// </summary>
    public class UpdateHelper
    {
        internal event UpdateEventHandler OnUpdateCheckComplete;

        /// <summary>
        /// A database behind the server needs its schema and data updated; servers that are not
        /// all on the database's version still need the finalization run.
        /// </summary>
        public void GetRequiredUpdates()
        {
            var versions = new FenlaRaVersions
            {
                ClientVersion = ToVersion(VersionHelper.GetClientVersion()),
                ServerVersion = ToVersion(VersionHelper.GetServerVersion()),
                DatabaseVersion = ToVersion(VersionHelper.GetDatabaseVersion())
            };
            var finalizationRequest = new GetHasDatabaseFinalizationBeenRunRequest { Version = versions.ServerVersion };
            var finalization = new ServiceHelper().Call(service => service.GetHasDatabaseFinalizationBeenRun(finalizationRequest)) as GetHasDatabaseFinalizationBeenRunResponse;
            var singleServerRequest = new GetIsSingleServerRequest();
            var singleServer = new ServiceHelper().Call(service => service.GetIsSingleServer(singleServerRequest)) as GetIsSingleServerResponse;
            var isDatabaseBehind = versions.DatabaseVersion < versions.ServerVersion;
            var args = new UpdateEventArgs
            {
                FenlaRaVersions = versions,
                IsServerCompatibleWithDatabase = VersionHelper.IsServerCompatibleWithDatabase(),
                IsDatabaseSchemaUpdateRequired = isDatabaseBehind,
                IsDatabaseDataUpdateRequired = isDatabaseBehind,
                IsDatabaseFinalizationRequired = !VersionHelper.AllServersEqualDatabaseVersion(),
                HasDatabaseFinalizationBeenRun = finalization != null && finalization.Success && finalization.HasDatabaseFinalizationBeenRun,
                IsSingleServer = singleServer != null && singleServer.Success && singleServer.IsSingleServer
            };
            if (OnUpdateCheckComplete != null) OnUpdateCheckComplete(this, args);
        }

        private static Version ToVersion(string text)
        {
            Version version;
            return Version.TryParse(text, out version) ? version : new Version(0, 0);
        }
    }
}
