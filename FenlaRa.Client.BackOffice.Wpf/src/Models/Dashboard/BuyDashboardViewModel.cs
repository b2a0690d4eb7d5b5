/*
 * Loads buy ticket statuses for the current yard as soon as the screen is built, then replaces
 * Tickets with mapped rows once the background call returns. LoadData is public and can be called
 * again to refresh the list.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dashboard
{
    /// <summary>
    /// Buy dashboard: today's tickets of the current yard in the requested status (held by default).
    /// </summary>
    public class BuyDashboardViewModel : ViewModel
    {
        public BuyDashboardViewModel()
        {
            Tickets = new ObservableCollection<DashboardTicketStatusDataModel>();
            Actions.Add(new CloseCurrentViewAction(this));
            LoadData();
        }

        public ObservableCollection<DashboardTicketStatusDataModel> Tickets { get; set; }

        public void LoadData()
        {
            // The window runs from DateTime.Today to DateTime.Now, both local times taken when
            // LoadData runs. For example, a call at 14:30 asks for 00:00 to 14:30 of that day.
            var request = new GetDashboardBuyStatusRequest { YardId = YardOptions.YardId, BeginningDate = DateTime.Today, EndDate = DateTime.Now };
            AsyncWorker.Execute(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetDashboardBuyStatus(request)) as GetDashboardBuyStatusResponse ?? ServiceHelper.PopulateNullResponse<GetDashboardBuyStatusResponse>(),
                response =>
                {
                    // On failure the old rows stay, because Clear is only reached on success.
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    // The list is cleared only when the new rows are ready, so it is not left
                    // empty while the call is running.
                    Tickets.Clear();
                    foreach (var ticket in response.BuyTicketStatus.Tickets)
                    {
                        var model = new DashboardTicketStatusDataModel();
                        Mapper.Map(ticket, model);
                        Tickets.Add(model);
                    }
                }, this);
        }
    }
}
