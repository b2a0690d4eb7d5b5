/*
 * Fetches the Ixnolia test report from the back-office service when the model is constructed, and
 * keeps the rows in a list. LoadData sends an empty request, then either maps each returned item
 * into an IxnoliaTestDataViewModel and appends it, or shows the failure message and leaves the
 * list empty. GetIxnoliaTestData returns that list. Unlike the duplicate-customer model, this
 * class does not derive from ViewModel.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class IxnoliaTestReportModel
    {
        # region Members
        /// <summary>
        /// Public backing field for IxnoliaTestDataSource, so it can be read or replaced directly
        /// as well as through the property.
        /// </summary>
        public List<IxnoliaTestDataViewModel> _ixnoliaTestDataSource = new List<IxnoliaTestDataViewModel>();
        #endregion

        # region Constructor

        public IxnoliaTestReportModel()
        {
            LoadData();
        }

        # endregion

        #region Properties

        public List<IxnoliaTestDataViewModel> IxnoliaTestDataSource
        {
            get { return _ixnoliaTestDataSource; }
            set { _ixnoliaTestDataSource = value; }
        }

        #endregion

        #region Read Test Report Data

        /// <summary>
        /// Method To Return The Loaded Test Report Data
        /// </summary>
        public List<IxnoliaTestDataViewModel> GetIxnoliaTestData()
        {
            return IxnoliaTestDataSource;
        }

        #endregion

        #region GetIxnoliaTestReport

        private static GetIxnoliaTestReportResponse GetIxnoliaTestReport(GetIxnoliaTestReportRequest request)
        {
            // A null result, or one that is not a GetIxnoliaTestReportResponse, is replaced by the
            // response from ServiceHelper.PopulateNullResponse.
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetIxnoliaTestReport(request)) as GetIxnoliaTestReportResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetIxnoliaTestReportResponse>();
            }

            return response;
        }

        #endregion

        private void LoadData()
        {
            IxnoliaTestDataSource.Clear();

            // The request is sent with no values set, unlike the duplicate-customer report, which
            // passes a filter list.
            var response = GetIxnoliaTestReport(new GetIxnoliaTestReportRequest());
            if (response.Success)
            {
                foreach (var dTInfo in response.IxnoliaTest)
                {
                    var dTViewModel = new IxnoliaTestDataViewModel();
                    // Copies the matching fields of each returned item onto a new row, keeping the
                    // service's order.
                    Mapper.Map(dTInfo, dTViewModel);
                    IxnoliaTestDataSource.Add(dTViewModel);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                // Replacing the list on failure leaves GetIxnoliaTestData returning an empty list.
                IxnoliaTestDataSource = new List<IxnoliaTestDataViewModel>();
            }
        }
    }
}
