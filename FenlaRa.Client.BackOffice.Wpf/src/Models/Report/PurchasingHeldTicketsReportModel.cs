/*
 * Loads the purchasing held-tickets report from the back-office service as soon as it is
 * constructed, using a request with no parameters, and keeps the mapped rows in
 * PurchasingHeldTicketsDataSource. Unlike the other report models shown, it does not derive from
 * ViewModel. A failed call shows the error and leaves an empty list; an empty successful result
 * shows no message.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    using System.Collections.Generic;
    using CODE.Framework.Core.Utilities;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;    
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    internal class PurchasingHeldTicketsReportModel
    {
        /// <summary>
        /// A null result, or one that is not this response type, is replaced by
        /// PopulateNullResponse, so LoadData can read Success without a null check.
        /// </summary>
        private static GetPurchasingHeldTicketsReportResponse GetPurchasingHeldTicketsReport(GetPurchasingHeldTicketsReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetPurchasingHeldTicketsReport(request)) as GetPurchasingHeldTicketsReportResponse;

            if (response == null) { response = ServiceHelper.PopulateNullResponse<GetPurchasingHeldTicketsReportResponse>(); }
            return response;
        }

        /// <summary>
        /// The backing field is public, so callers can read or replace the list without going
        /// through the property.
        /// </summary>
        public List<PurchasingHeldTicketsDataViewModel> _purchasingHeldTicketsDataSource = new List<PurchasingHeldTicketsDataViewModel>();
        public PurchasingHeldTicketsReportModel()
        {            
            LoadData();
        }
        public List<PurchasingHeldTicketsDataViewModel> PurchasingHeldTicketsDataSource
        {
            get { return _purchasingHeldTicketsDataSource; }
            set { _purchasingHeldTicketsDataSource = value; }
        }
        /// <summary>
        /// Returns the list instance the model holds, so changes made by a caller affect the model.
        /// </summary>
        public List<PurchasingHeldTicketsDataViewModel> GetPurchasingHeldTicketsData()
        {
            return PurchasingHeldTicketsDataSource;
        }

        private void LoadData()
        {
            PurchasingHeldTicketsDataSource.Clear();
           
            var request = new GetPurchasingHeldTicketsReportRequest();            
            var response = GetPurchasingHeldTicketsReport(request);
            if (response.Success)
            {
                foreach (var info in response.PurchasingHeldTickets)
                {
                    var model = new PurchasingHeldTicketsDataViewModel();
                    Mapper.Map(info, model);
                    PurchasingHeldTicketsDataSource.Add(model);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                PurchasingHeldTicketsDataSource = new List<PurchasingHeldTicketsDataViewModel>();
            }
        }

    }
}
