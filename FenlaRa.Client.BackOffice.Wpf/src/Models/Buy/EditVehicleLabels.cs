namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    using Classes;
    using Service.Contracts.BackOffice;

    /// <summary>
    /// EditVehicleLabels
    /// </summary>
    public class EditVehicleLabels
    {
        /// <summary>
        /// Edit Vehicle Details or Edit Trailer Details
        /// </summary>
        public string EditVehicleDetailsLabel { get { return Helper.GetTextOptionsText(TextBindingName.EditVehicleDetails); } }
        /// <summary>
        /// Vehicles
        /// </summary>
        public string VehiclesLabel { get { return Helper.GetTextOptionsText(TextBindingName.Vehicles); } }
        /// <summary>
        /// Trailers
        /// </summary>
        public string TrailersLabel { get { return Helper.GetTextOptionsText(TextBindingName.Trailers); } }
        /// <summary>
        /// State
        /// </summary>
        public string StateLabel { get { return Helper.GetTextOptionsText(TextBindingName.State); } }
        /// <summary>
        /// Plate
        /// </summary>
        public string PlateLabel { get { return Helper.GetTextOptionsText(TextBindingName.Plate); } }
        /// <summary>
        /// Body
        /// </summary>
        public string BodyLabel { get { return Helper.GetTextOptionsText(TextBindingName.Body); } }
        /// <summary>
        /// Make
        /// </summary>
        public string MakeLabel { get { return Helper.GetTextOptionsText(TextBindingName.Make); } }
        /// <summary>
        /// Model
        /// </summary>
        public string ModelLabel { get { return Helper.GetTextOptionsText(TextBindingName.Model); } }
        /// <summary>
        /// Year
        /// </summary>
        public string YearLabel { get { return Helper.GetTextOptionsText(TextBindingName.Year); } }
        /// <summary>
        /// Color
        /// </summary>
        public string ColorLabel { get { return Helper.GetTextOptionsText(TextBindingName.Color); } }
        /// <summary>
        /// Edit Vehicle Details or Edit Trailer Details
        /// </summary>
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.EditVehicle); } }
    }
}
