/*
 * Loads held-ticket report rows from the back-office service for a given set of report parameters
 * and exposes them as a list for binding. The parameter constructor stores the parameters and
 * calls LoadData at once. LoadData turns the parameters into the request, calls the service
 * through GetHeldTicketByDate and maps each returned record into a
 * HeldTicketByTicketDateDataModel. A null service result is swapped for a populated response, so
 * LoadData only has to check Success.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class GetHeldTicketByTicketDateReportModel : ViewModel
    {
       /// <summary>
       /// Runs no load, so YardIds, CustomerId and Parameters stay null and the data source stays
       /// empty.
       /// </summary>
       public GetHeldTicketByTicketDateReportModel()
        {
        }
        public GetHeldTicketByTicketDateReportModel(ObservableCollection<ReportParameterViewModel> parameters)
        {
            YardIds = new List<Guid>();
            CustomerId = new List<Guid>();

            // The start date parameter is looked up by a case-insensitive name, but the value
            // found is never read afterwards. All the parameters are sent with the request.
            var startDate =
                parameters.FirstOrDefault(t => t.ParameterName.ToLower() == "startdate");
            Parameters = parameters;

            LoadData();
        }

        private List<HeldTicketByTicketDateDataModel> _heldTicketByDateDataSource = new List<HeldTicketByTicketDateDataModel>();
        /// <summary>
        /// StartDate and EndDate are static and shared by every instance; nothing in this class
        /// sets them.
        /// </summary>
        public static DateTime EndDate { get; set; }
        public static DateTime StartDate { get; set; }
        public List<Guid> CustomerId { get; set; }


        public List<HeldTicketByTicketDateDataModel> HeldTicketByDateDataSource
        {
            get { return _heldTicketByDateDataSource; }
            set { _heldTicketByDateDataSource = value; }
        }


        public ObservableCollection<ReportParameterViewModel> Parameters { get; set; }

        public List<Guid> YardIds { get; set; }


        /// <summary>
        /// If the call yields null, or an object that is not this response type (the as cast), the
        /// result of ServiceHelper.PopulateNullResponse is returned in its place.
        /// </summary>
        private static GetHeldTicketByDateExtendedResponse GetHeldTicketByDate(GetHeldTicketByDateExtendedRequest request)
        {
            var response = new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(
                service => service.GetHeldTicketByDate(request)) as GetHeldTicketByDateExtendedResponse;

            if (response == null) { response = ServiceHelper.PopulateNullResponse<GetHeldTicketByDateExtendedResponse>(); }
            return response;
        }

        private void LoadData()
        {
            // The report parameters are the request's filters, so the chosen dates, yards and
            // customers limit what comes back.
            HeldTicketByDateDataSource.Clear();
            var request = new GetHeldTicketByDateExtendedRequest();
            request.Parameters.AddRange(Parameters.ConvertListType<ReportParameterViewModel, ReportParameterInformation>());
            var response = GetHeldTicketByDate(request);
            if (response.Success)
            {
                // A successful but empty result still shows a message box; the loop below then
                // adds nothing.
                if (response.HeldTicketsInfo.Collection.Count <= 0)
                    MessageBoxHelper.Show("No results for the current search. Please try with different criteria", "Empty result Set");

                foreach (var info in response.HeldTicketsInfo.Collection)
                {
                    var row = new HeldTicketByTicketDateDataModel();
                    Mapper.Map(info, row);
                    HeldTicketByDateDataSource.Add(row);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                // The list was already cleared at the start, so anything bound to the old instance
                // also sees it empty before it is replaced.
                HeldTicketByDateDataSource = new List<HeldTicketByTicketDateDataModel>();
            }
        }

    }
}
