/*
 * Holds one address stop on a dispatch map and fetches its icon colour from the back-office
 * service. The constructor sets the text fields to empty, the ids to Guid.Empty, and the
 * coordinates and icon model to null. LoadIconColor builds a request from the ids and Type and
 * calls the service through GetMapIconBrush. On success it hands the colour to
 * SetContainerIconColor, which writes it onto IconModel. IconModel should therefore be set before
 * loading.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class MapAddressDataModel : ViewModel
    {
        private AddressType _type;

        public MapAddressDataModel()
        {
            Type = AddressType.None;
            ReferenceId = Guid.Empty;
            MapReferenceId = Guid.Empty;
            Description = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            Latitude = null;
            Longitude = null;
            IconModel = null;
        }


        public AddressType Type {
            get { return _type; }
            set {
                _type = value;
            }
        }

        public Guid ReferenceId { get; set; }
        public Guid MapReferenceId { get; set; }
        public string Description { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public int Sequence { get; set; }


        private IconDataViewModel _iconModel;
        public IconDataViewModel IconModel {
            get { return _iconModel; }
            set { _iconModel = value; }
        }

        private static GetMapIconBrushResponse GetMapIconBrush(GetMapIconBrushRequest request) {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetMapIconBrush(request)) as GetMapIconBrushResponse;
            if (response == null)
            {
                // A null reply, or one that is not a GetMapIconBrushResponse, is replaced by the
                // result of PopulateNullResponse rather than returned as null.
                response = ServiceHelper.PopulateNullResponse<GetMapIconBrushResponse>();
            }

            return response;
        }

        public void LoadIconColor() {
            // Returns early only when MapReferenceId is empty and an icon model is already set.
            if (MapReferenceId == Guid.Empty && IconModel != null)
            {
                return;
            }

            // MapReferenceId takes priority over ReferenceId. For example, if MapReferenceId is
            // Guid.Empty, the request carries ReferenceId instead.
            var result = GetMapIconBrush(new GetMapIconBrushRequest
            {
                ReferenceId = (MapReferenceId == Guid.Empty) ? ReferenceId : MapReferenceId,
                LocationType = Type
            });

            if (result.Success)
            {
                SetContainerIconColor(result.IconColor);
            }
            else
            {
                // A failure is shown to the user rather than thrown, and the icon keeps its
                // current colour.
                MessageBoxHelper.ShowError(result.FailureInformation);
            }
        }

        private void SetContainerIconColor(string brushColor) {
            // An empty colour from the service, or a stop with no icon model, leaves the icon as
            // it is.
            if (!string.IsNullOrEmpty(brushColor) && IconModel != null)
                IconModel.IconColor = brushColor;
        }
    }
}
