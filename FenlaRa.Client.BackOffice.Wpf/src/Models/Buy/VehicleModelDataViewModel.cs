using System;
using CODE.Framework.Wpf.Mvvm;
// ReSharper disable UnusedMember.Global

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Model available to VehicleModel
    /// </summary>
    public class VehicleModelDataViewModel : ViewModel
    {
        /// <summary>
        /// Standard construction process to ensure none of the listed data is null
        /// </summary>
        public VehicleModelDataViewModel()
        {
            // A fresh Guid is assigned here, so a model not yet mapped from the service still has
            // a unique id. Mapping a service item overwrites it.
            Id = Guid.NewGuid();
            // Guid.Empty means the model is not tied to any make until a mapped value replaces it.
            VehicleMakeId = Guid.Empty;
            // The model name starts empty, so comparisons against the stored model name in the
            // dialog never hit null.
            Model = string.Empty;

        }
        /// <summary>
        /// Gets/Sets the value of Id 
        /// </summary>
        /// <value> vehicle model id</value>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets/Sets the VehicleMakeId value of  Id of the make that the model is for 
        /// </summary>
        /// <value>Vehicle make id</value>
        public Guid VehicleMakeId { get; set; }
        /// <summary>
        /// Gets/Sets the value of the VehicleModelName
        /// </summary>
        /// <value>Vehicle Model</value>
        public string Model { get; set; }
    }
}
