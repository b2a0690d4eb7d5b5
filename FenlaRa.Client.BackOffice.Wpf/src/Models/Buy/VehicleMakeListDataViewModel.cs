using System;
using CODE.Framework.Wpf.Mvvm;
// ReSharper disable UnusedMember.Global

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Model available to VehicleMakeList
    /// </summary>
    public class VehicleMakeListDataViewModel : ViewModel
    {
        /// <summary>
        /// Standard construction process to ensure none of the listed data is null
        /// </summary>
        public VehicleMakeListDataViewModel()
        {
            // A new Guid keeps unmapped entries distinct. Mapping from the service replaces it,
            // and that id is what the model lookup is requested by.
            Id = Guid.NewGuid();
            // Starts empty so the name comparison used to preselect the stored make never meets
            // null.
            Make = string.Empty;
        }
        /// <summary>
        /// Gets/Sets the Id value of the id of the vehicle
        /// </summary>
        /// <value>Vehicle id</value>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets/Sets the Make value Name of the vehicle make
        /// </summary>
        /// <value>Vehicle make</value>
        public string Make { get; set; }
    }

}
