using System;
using System.Diagnostics.CodeAnalysis;
using CODE.Framework.Wpf.Mvvm;
// ReSharper disable UnusedMember.Global

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Models available to DeliveryVehicleList
    /// </summary>
    public class DeliveryVehicleDataViewModel : ViewModel
    {
        /// <summary>
        /// Standard construction process to start with all necesssary information to ensure no pointers are left null
        /// </summary>
        public DeliveryVehicleDataViewModel()
        {
            // Every id starts as Guid.Empty, so an unset reference reads as "none chosen" rather
            // than as a real record.
            CustomerId = Guid.Empty;
            VehicleId = Guid.Empty;
            TrailerId = Guid.Empty;
            VehicleColorId = Guid.Empty;
            VehicleMakeId = Guid.Empty;
            VehicleModelId = Guid.Empty;
            VehicleBodyId = Guid.Empty;
            TrailerMakeId = Guid.Empty;
            TrailerModelId = Guid.Empty;
            TrailerBodyId = Guid.Empty;
            // Every text field starts as an empty string. The dialog matches stored names against
            // service lists with ==, and a null here would simply match nothing.
            VehicleMake = string.Empty;
            VehicleColor = string.Empty;
            VehicleBody = string.Empty;
            VehiclePlate = string.Empty;
            // The order of these assignments does not matter; each property is independent and has
            // no setter logic.
            VehicleState = string.Empty;
            VehicleModel = string.Empty;
            VehicleYear = string.Empty;
            TrailerMake = string.Empty;
            TrailerModel = string.Empty;
            TrailerBody = string.Empty;
            TrailerPlate = string.Empty;
            TrailerState = string.Empty;
        }

        /// <summary>
        /// Gets/Sets the customer ID value that customer vehicle list is keyed to
        /// </summary>
        /// <value>Customer ID</value>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleId value Id of vehicle
        /// </summary>
        /// <value>Customer vehicle ID</value>
        public Guid VehicleId { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerId value Id of Vehicle Trailer
        /// </summary>
        /// <value>Trailer ID</value>
        public Guid TrailerId { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleColorId value Id of vehicle color
        /// </summary>
        /// <value>Vehicle color ID</value>
        public Guid VehicleColorId { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleMakeId value Id of vehicle make
        /// </summary>
        /// <value>Vehicle make ID</value>
        public Guid VehicleMakeId { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleModelId  value Id of vehicle model
        /// </summary>
        /// <value>Vehicle model ID</value>
        public Guid VehicleModelId { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleBodyId  value Id of vehicle body
        /// </summary>
        /// <value>Vehicle body ID</value>
        public Guid VehicleBodyId { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerMakeId value Id of vehicle trailer make
        /// </summary>
        /// <value>Vehicle trailer make ID</value>
        public Guid TrailerMakeId { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerModelId value Id of vehicle trailer model
        /// </summary>
        /// <value>Vehicle trailer model ID</value>
        public Guid TrailerModelId { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerBodyId value Id of trailer body
        /// </summary>
        /// <value>Trailer body ID</value>
        public Guid TrailerBodyId { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleColor value Selected vehicle color name
        /// </summary>
        /// <value>Selected vehicle color name</value>
        public string VehicleColor { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleYear value Vehicle year
        /// </summary>
        /// <value>Vehicle year</value>
        public string VehicleYear { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleMake value  Selected vehicle make
        /// </summary>
        /// <value>Selected vehicle Make</value>
        public string VehicleMake { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleModel value Selected vehicle model
        /// </summary>
        /// <value>Selected vehicle model</value>
        public string VehicleModel { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleBody value Selected vehicle body
        /// </summary>
        /// <value>Selected vehicle body</value>
        public string VehicleBody { get; set; }

        /// <summary>
        /// Gets/Sets the VehiclePlate value Vehicle plate number
        /// </summary>
        /// <value>Vehicle plate number</value>
        public string VehiclePlate { get; set; }

        /// <summary>
        /// Gets/Sets the VehicleState value Selected vehicle state
        /// </summary>
        /// <value>Selected vehicle state</value>
        public string VehicleState { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerModel value Selected trailer model
        /// </summary>
        /// <value>Selected trailer model</value>
        public string TrailerModel { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerMake value Seleted Trailer Make
        /// </summary>
        /// <value>Selected trailer make</value>
        public string TrailerMake { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerBody value Selected trailer body
        /// </summary>
        /// <value>Selected trailer body</value>
        public string TrailerBody { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerPlate value Trailer plate number
        /// </summary>
        /// <value>Trailer plate number</value>
        public string TrailerPlate { get; set; }

        /// <summary>
        /// Gets/Sets the TrailerState value Selected trailer state
        /// </summary>
        /// <value>Selected trailer state</value>
        public string TrailerState { get; set; }
    }
}
