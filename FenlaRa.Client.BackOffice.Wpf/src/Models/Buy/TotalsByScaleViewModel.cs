/*
 * Loads and shows the gross, tare and net weight for each scale on one ticket. The constructor
 * adds a Close action and then synchronously calls the back-office service with the ticket id.
 * Each returned entry is copied into a ScaleWeightsViewModel, which formats its weights for
 * display.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TotalsByScaleViewModel : ViewModel
    {

        #region Constructor

        public TotalsByScaleViewModel(Guid ticketId)
        {
            // Adds the Close action before loading, so it exists even when the service call fails.
            Actions.Add(new CloseCurrentViewAction(this, "Close", true, ""));
            GetScaleItemsList(ticketId);
        }

        #endregion

        public ObservableCollection<ScaleWeightsViewModel> ScaleWeigthItems { get; set; }

        /// <summary>
        /// Falls back to PopulateNullResponse when the call returns null or another type, so
        /// GetScaleItemsList never dereferences a null response.
        /// </summary>
        private static ScaleWeightsListResponse ScaleWeightsList(ScaleWeightsListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.ScaleWeightsList(request));
            var result = response as ScaleWeightsListResponse;
            if (result == null) result = ServiceHelper.PopulateNullResponse<ScaleWeightsListResponse>();
            return result;
        }

        private void GetScaleItemsList(Guid id)
        {
            var response = ScaleWeightsList(new ScaleWeightsListRequest { Id = id });
            // If Success is false, ScaleWeigthItems is never assigned and stays null rather than
            // empty.
            if (response.Success)
            {
                ScaleWeigthItems = new ObservableCollection<ScaleWeightsViewModel>();
                foreach (var serviceItem in response.ScaleWeightsList)
                {
                    var item = new ScaleWeightsViewModel();
                    Mapper.Map(serviceItem, item);
                    ScaleWeigthItems.Add(item);

                }
            }

        }
    }

    public class ScaleWeightsViewModel
    {
        public ScaleWeightsViewModel()
        {
           ScaleName = string.Empty;
        }

        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        /// <summary>
        /// The "#,#" format groups thousands with invariant commas and drops decimals, so 12345.6
        /// gives "12,346". A zero weight gives an empty string.
        /// </summary>
        public string GrossWeightDisplay { get { return GrossWeight.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture); } }
        public string TareWeightDisplay { get { return TareWeight.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture); } }
        public string ScaleName { get; set; }
        /// <summary>
        /// Net is gross minus tare, so 12000 and 4500 give "7,500". A tare above gross gives a
        /// negative value.
        /// </summary>
        public string NetWeight { get { return (GrossWeight - TareWeight).ToString("#,#", System.Globalization.CultureInfo.InvariantCulture); } }
    }
}
