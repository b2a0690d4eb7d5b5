/*
 * Loads the alpha customer report rows from the back-office service as soon as the model is built,
 * and holds them in a list that the report reads through GetAlphaCustomerData. The constructor
 * calls LoadData, which calls the service synchronously through GetAlphaCustomer. LoadData turns
 * each returned customer into an AlphaCustomerDataViewModel row with Mapper.Map. If the call
 * fails, the user sees the error and the list ends up empty.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class AlphaCustomerReportModel:CODE.Framework.Wpf.Mvvm.ViewModel
    {
        /// <summary>
        /// Starts as an empty list, so GetAlphaCustomerData never returns null, even before
        /// LoadData runs.
        /// </summary>
        private List<AlphaCustomerDataViewModel> _alphaCustomerDataSource = new List<AlphaCustomerDataViewModel>();
        public List<AlphaCustomerDataViewModel> AlphaCustomerDataSource
        {
            get
            {
                return _alphaCustomerDataSource;
            }
            set
            {
                _alphaCustomerDataSource = value;
            }
        }

        public AlphaCustomerReportModel()
        {
            LoadData();
        }

        /// <summary>
        /// Returns the same list instance that LoadData filled, not a copy.
        /// </summary>
        public List<AlphaCustomerDataViewModel> GetAlphaCustomerData()
        {
            return AlphaCustomerDataSource;
        }

        /// <summary>
        /// A null result from the call becomes the result of ServiceHelper.PopulateNullResponse. So
        /// does a result of another type, because the as cast yields null for it.
        /// </summary>
        private static GetAlphaCustomerReportResponse GetAlphaCustomer(GetAlphaCustomerReportRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService>(service => service.GetAlphaCustomer(request)) as GetAlphaCustomerReportResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetAlphaCustomerReportResponse>();
        }

        /// <summary>
        /// Runs on the calling thread, so the constructor does not return until the service call
        /// has finished.
        /// </summary>
        private void LoadData()
        {
            // Clearing first means rows from an earlier load are dropped before new rows are
            // added.
            AlphaCustomerDataSource.Clear();

            var response = GetAlphaCustomer(new GetAlphaCustomerReportRequest());

            if (response.Success)
            {
                foreach (var customer in response.AlphaCustomer.Collection)
                {
                    var model = new AlphaCustomerDataViewModel();
                    // Mapper.Map fills the new row from the service item, on top of the defaults
                    // set by the row's constructor.
                    Mapper.Map(customer, model);
                    AlphaCustomerDataSource.Add(model);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                // Replaces the list reference with a new empty list, so a caller still holding the
                // old reference keeps that instance.
                AlphaCustomerDataSource = new List<AlphaCustomerDataViewModel>();
            }
        }

        /// <summary>
        /// One report row. The constructor gives every string an empty value, every number zero and
        /// both dates today's date. CalculatedPrice is not set there, so it stays at the decimal
        /// default of 0 unless mapping fills it.
        /// </summary>
        public class AlphaCustomerDataViewModel
        {
            public AlphaCustomerDataViewModel()
            {
                Amount = 0;
                BeginDate = DateTime.Today;
                Code = string.Empty;
                Description = string.Empty;
                EndDate = DateTime.Today;
                Name = string.Empty;
                Operator = string.Empty;
                PrintDescription = string.Empty;
                Ranking = 0;
                ScalePrice = 0;
                ScaleUom = string.Empty;
                SpecialPriceTypeId = 0;
                SpecialPriceUom = string.Empty;
                CustomerNumber = string.Empty;
                Company = string.Empty;
                City = string.Empty;
                Zip = string.Empty;
                
            }

            public string CustomerNumber { get; set; }
            public string Company { get; set; }
            public string City { get; set; }
            public string Zip { get; set; }
            public decimal Amount { get; set; }
            public DateTime BeginDate { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public DateTime EndDate { get; set; }
            public string Name { get; set; }
            public string Operator { get; set; }
            public string PrintDescription { get; set; }
            public int Ranking { get; set; }
            public decimal ScalePrice { get; set; }
            public string ScaleUom { get; set; }
            public int SpecialPriceTypeId { get; set; }
            public string SpecialPriceUom { get; set; }
            public decimal CalculatedPrice { get; set; }
        }
    }
}
