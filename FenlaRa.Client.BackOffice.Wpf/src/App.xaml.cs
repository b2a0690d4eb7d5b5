using System;
using System.IO;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Sessions;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf
{
    /// <summary>
    /// Opens the home shell, the update screen (which registers the workstation), then the sign-in over it.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The first start creates the database named by the FenlaRaEntities connection string.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenlaRa.db")))
                FenlaRaEntities.CreateDatabase();
            Controller.Action("Home", "Start");
            Controller.Action("Update", "Update");
            Controller.Action("User", "Login");
        }

        /// <summary>
        /// Unlocks the records the current user holds on this workstation; failures stay silent, as
        /// other unlocks do.
        /// </summary>
        public void ReleaseAllUserLocks()
        {
            var request = new UnlockItemsByUserRequest { WorkstationName = Environment.MachineName };
            var serviceHelper = new ServiceHelper();
            serviceHelper.Call<IBackOfficeService>(service => service.UnlockTicketsByUser(request));
            serviceHelper.Call<IBackOfficeService>(service => service.UnlockShipmentsByUser(request));
            serviceHelper.Call<IBackOfficeService>(service => service.UnlockTransferSentByUser(request));
            serviceHelper.Call<IBackOfficeService>(service => service.UnlockBookingsByUser(request));
            serviceHelper.Call<IBackOfficeService>(service => service.UnlockPackListsByUser(request));
        }

        /// <summary>
        /// Releases every session this client holds, on the server and in the local registry.
        /// </summary>
        public void ReleaseAllUserSessions()
        {
            new SessionHandler().ClearAllSessions(CurrentSessions.Instance._currentSessions.ToList());
        }
    }
}
