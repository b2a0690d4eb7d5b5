/*
 * Builds the rows for a commodity report by asking the back-office service for commodity data when
 * the model is constructed, then mapping each returned item into a CommodityReportDataViewModel.
 * The service call, the null-response fallback and the mapping all run synchronously inside the
 * constructor. By the time GetCommodityReportData is called, the list is therefore complete, or
 * empty after an error box.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class CommodityReportDataViewModel
    {
        /// <summary>
        /// Strings start empty and numbers at zero, so a row that the mapper only partly fills
        /// never carries null text into the report.
        /// </summary>
        public CommodityReportDataViewModel()
        {
            Code = string.Empty;
            PrintDescription = string.Empty;
            CodeValue = string.Empty;
            ScalePrice = 0m;
            Shrink = 0m;
        }
        public String Code { get; set; }
        public String CodeValue { get; set; }
        public String PrintDescription { get; set; }
        public decimal ScalePrice { get; set; }
        public decimal Shrink { get; set; }
    }
    public class CommodityReportModel : ViewModel
    {
        public CommodityReportModel()
        {
            // The list must exist before LoadData runs, because LoadData appends to it.
            CommodityReportDataSource = new List<CommodityReportDataViewModel>();
            LoadData();
        }
        public List<CommodityReportDataViewModel> CommodityReportDataSource { get; set; }
        public Guid TicketId { get; set; }
        /// <summary>
        /// Returns the live list rather than a copy, so changes the caller makes show up in the
        /// model.
        /// </summary>
        public List<CommodityReportDataViewModel> GetCommodityReportData()
        {
            return CommodityReportDataSource;
        }
        private static GetCommodityReportResponse GetCommodityReport(GetCommodityReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>
                (service => service.GetCommodityReport(request)) as GetCommodityReportResponse;
            // A null service result is swapped for the response built by PopulateNullResponse, so
            // LoadData can read Success without a null check.
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCommodityReportResponse>();
            }
            return response;
        }
        private void LoadData()
        {
            GetCommodityReportResponse response = GetCommodityReport(new GetCommodityReportRequest { });
            if (response.Success)
            {
                foreach (CommodityReportInformation receiptInfoDataSource in response.CommodityLineItems.Collection)
                {
                    var commodity = new CommodityReportDataViewModel();
                    Mapper.Map(receiptInfoDataSource, commodity);
                    CommodityReportDataSource.Add(commodity);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }
    }
}
