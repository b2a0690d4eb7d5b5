/*
 * Loads a duplicate-customer report from the back-office service as soon as the model is
 * constructed, and holds the rows in a list for display. The constructor calls LoadData, which
 * sends the filter list to GetDuplicateCustomers, maps each returned item into a
 * DuplicateCustomerDataViewModel and appends it. On failure it shows an error box and leaves the
 * list empty. GetDuplicateCustomerData then hands back that same list.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class DuplicateCustomerReportModel : ViewModel
    {
        #region Members

        private List<DuplicateCustomerDataViewModel> _duplicateCustomerDataSource = new List<DuplicateCustomerDataViewModel>();
        /// <summary>
        /// Default field names sent as CustomerFilter. Field initialisers run before the
        /// constructor body, so LoadData sees these three entries; assigning FilterList later does
        /// not reload the data.
        /// </summary>
        private List<string> _filterlist = new List<string> { "FirstName", "LastName", "Company" };

        #endregion

        #region Class Variables

        /// <summary>
        /// Row shape for the report. Properties start as empty strings rather than null, and any
        /// the mapper leaves unset keep that value.
        /// </summary>
        public class DuplicateCustomerDataViewModel
        {
            public DuplicateCustomerDataViewModel()
            {
                CustomerNumber = string.Empty;
                FirstName = string.Empty;
                LastName = string.Empty;
                Company = string.Empty;
                Phone = string.Empty;
                Address1 = string.Empty;
            }

            public string Address1 { get; set; }
            public string Company { get; set; }
            public string CustomerNumber { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Phone { get; set; }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Data is fetched during construction, so the list is already filled, or empty after a
        /// failure, before a caller first reads it.
        /// </summary>
        public DuplicateCustomerReportModel()
        {
            LoadData();
        }

        #endregion

        #region Properties

        public List<DuplicateCustomerDataViewModel> DuplicateCustomerDataSource
        {
            get { return _duplicateCustomerDataSource; }
            set { _duplicateCustomerDataSource = value; }
        }

        public List<string> FilterList
        {
            get { return _filterlist; }
            set { _filterlist = value; }
        }

        #endregion

        #region Read Duplicate Customer Data

        /// <summary>
        /// Method To Return The Loaded Duplicate Customer Data
        /// </summary>
        public List<DuplicateCustomerDataViewModel> GetDuplicateCustomerData()
        {
            // Returns the live list rather than a copy, so changes a caller makes to it change the
            // model's data.
            return DuplicateCustomerDataSource;
        }

        #endregion

        private static GetDuplicateCustomersReportResponse GetDuplicateCustomers(GetDuplicateCustomersReportRequest request)
        {
            // The as cast turns a null result, or one of another type, into null, which is then
            // replaced by the response ServiceHelper.PopulateNullResponse builds.
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetDuplicateCustomers(request)) as GetDuplicateCustomersReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetDuplicateCustomersReportResponse>();
            }

            return response;
        }

        #region Load Data In Duplicate Customer ViewModel

        private void LoadData()
        {
            // Empties the list before filling it, so each load starts from no rows.
            DuplicateCustomerDataSource.Clear();

            var response = GetDuplicateCustomers(new GetDuplicateCustomersReportRequest { CustomerFilter = FilterList });
            if (response.Success)
            {
                foreach (var dtInfo in response.DuplicateCustomer)
                {
                    var dTViewModel = new DuplicateCustomerDataViewModel();
                    // Copies the matching fields of each returned item onto a new row; rows are
                    // added in the order the service returned them.
                    Mapper.Map(dtInfo, dTViewModel);
                    DuplicateCustomerDataSource.Add(dTViewModel);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                // After a failure the source is a fresh empty list, so GetDuplicateCustomerData
                // returns no rows.
                DuplicateCustomerDataSource = new List<DuplicateCustomerDataViewModel>();
            }
        }

        #endregion
    }
}
