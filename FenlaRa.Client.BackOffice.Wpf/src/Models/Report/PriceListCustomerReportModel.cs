/*
 * Fetches the customer price list from the back-office service as soon as it is constructed, and
 * keeps the mapped rows in PriceListCustomerDataSource. The request carries no parameters, so the
 * service alone decides which rows come back. LoadData maps each returned record into the nested
 * PriceListCustomerDataViewModel. On failure it shows the error and leaves an empty list.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    using System.Collections.Generic;

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;    
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class PriceListCustomerReportModel:  ViewModel
    {
        /// <summary>
        /// A null result, or one that is not the expected response type, is replaced by
        /// PopulateNullResponse, so LoadData can read Success directly.
        /// </summary>
        private static GetPriceListCustomerReportResponse GetPriceListCustomer(GetPriceListCustomerReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetPriceListCustomer(request)) as GetPriceListCustomerReportResponse;

            if (response == null) { response = ServiceHelper.PopulateNullResponse<GetPriceListCustomerReportResponse>(); }
            return response;
        }

        private List<PriceListCustomerDataViewModel> _priceListCustomerDataSource = new List<PriceListCustomerDataViewModel>();
        /// <summary>
        /// Building this model makes a service call and may show an error box, because loading runs
        /// inside the constructor.
        /// </summary>
        public PriceListCustomerReportModel()
        {
            LoadData();
        }
        public List<PriceListCustomerDataViewModel> PriceListCustomerDataSource
        {
            get { return _priceListCustomerDataSource; }
            set { _priceListCustomerDataSource = value; }
        }
        /// <summary>
        /// Returns the same list instance that the model holds, so a caller's changes to it affect
        /// the model.
        /// </summary>
        public List<PriceListCustomerDataViewModel> GetPriceListCustomerData()
        {
            return PriceListCustomerDataSource;
        }

        private void LoadData()
        {
            PriceListCustomerDataSource.Clear();
            var request = new GetPriceListCustomerReportRequest();          
            var response = GetPriceListCustomer(request);
            if (response.Success)
            {
                // Unlike the held-ticket report, an empty result shows no message; the list simply
                // stays empty.
                foreach (var info in response.PriceListCustomer)
                {
                    var model = new PriceListCustomerDataViewModel();
                    Mapper.Map(info, model);
                    PriceListCustomerDataSource.Add(model);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                PriceListCustomerDataSource = new List<PriceListCustomerDataViewModel>();
            }
        }
        public class PriceListCustomerDataViewModel
        {
            public PriceListCustomerDataViewModel()
            {
                Name = string.Empty;
                CustomerNumber = string.Empty;
                Company = string.Empty;
                City = string.Empty;
                Zip = string.Empty;
                // Ranking is nullable but starts at 0, so a row whose ranking the mapping does not
                // fill holds zero rather than null.
                Ranking = 0;
            }


            public string City { get; set; }

            public string Company { get; set; }

            public string CustomerNumber { get; set; }

            public string Name { get; set; }

            public int? Ranking { get; set; }

            public string Zip { get; set; }
        }
    }
}
