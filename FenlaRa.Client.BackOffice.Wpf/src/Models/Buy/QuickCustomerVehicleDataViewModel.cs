using System;
using System.Diagnostics.CodeAnalysis;
using CODE.Framework.Wpf.Mvvm;
// ReSharper disable UnusedMember.Global

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Models available for customer vehicle
    /// </summary>
    public class QuickCustomerVehicleDataViewModel : StandardViewModel
    {
        /// <summary>
        /// Standard construction process to start with all necesssary information to ensure no pointers are left null
        /// </summary>
        public QuickCustomerVehicleDataViewModel()
        {
            // VehicleId gets a new Guid, unlike the other ids. A newly built vehicle therefore
            // already has its own identity, while make, model, body and color stay unset as
            // Guid.Empty.
            VehicleId = Guid.NewGuid();
            MakeId = Guid.Empty;
            ModelId = Guid.Empty;
            BodyId = Guid.Empty;
            ColorId = Guid.Empty;
            // Text1 and Text2 join these strings. Starting them empty keeps the display lines from
            // showing the word gaps of null values as anything but blanks.
            Model = string.Empty;
            Make = string.Empty;
            Year = string.Empty;
            Plate = string.Empty;
            State = string.Empty;
            Color = string.Empty;
            Body = string.Empty;
            // A new record counts as a vehicle, not a trailer, until set otherwise.
            IsTrailer = false;
        }
        /// <summary>
        /// Gets/Sets the CustomerId value Id of customer to wich cehivle is attached to
        /// </summary>
        /// <value>Customer id </value>
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Gets/Sets the VehicleId value Id of the vehicle
        /// </summary>
        /// <value>Vehicle id</value>
        public Guid VehicleId { get; set; }
        /// <summary>
        /// Gets/Sets the Model value Model of the vehicle
        /// </summary>
        /// <value>Vehicle model</value>
        public string Model { get; set; }
        /// <summary>
        /// Gets/Sets the Make value Make of the vehicle
        /// </summary>
        /// <value>Vehicle make</value>
        public string Make { get; set; }
        /// <summary>
        /// Gets/Sets the Year value Year of vehicle
        /// </summary>
        /// <value>Vehicle year</value>
        public string Year { get; set; }
        /// <summary>
        /// Gets/Sets the Plate value plate number of the vehicle
        /// </summary>
        /// <value>Vehicle plate</value>
        public string Plate { get; set; }
        /// <summary>
        /// Gets/Sets the State value state of vehicle
        /// </summary>
        /// <value>Vehicle state</value>
        public string State { get; set; }
        /// <summary>
        /// Gets/Sets the Color value color of vehicle
        /// </summary>
        /// <value>Vehicle color</value>
        public string Color { get; set; }
        /// <summary>
        /// Gets/Sets the Body value body of the vehicle
        /// </summary>
        /// <value> Vehicle body</value>
        public string Body { get; set; }
        /// <summary>
        /// Gets/Sets the IsTrailer value Value indicating whether vehcile is a vehicle or trailer
        /// </summary>
        /// <value> Bool value if the vehicle is a vehicle or trailer</value>
        public bool IsTrailer { get; set; }
        /// <summary>
        /// Gets the first display line: make, model and year of the vehicle
        /// </summary>
        public override string Text1
        {
            // Make and model are separated by two spaces, the others by one. For example "Ford",
            // "F150", "2010" gives "Ford  F150 2010". Empty parts still leave their spaces.
            get { return Make + "  " + Model + " " + Year; }
        }
        /// <summary>
        /// Gets the second display line: color, body, plate and state of the vehicle
        /// </summary>
        public override string Text2
        {
            // For example "Red", "Pickup", "ABC123", "TX" gives "Red Pickup ABC123 TX".
            get { return Color + " " + Body + " " + Plate + " " + State; }
        }
        /// <summary>
        /// Gets/Sets the MakeId value MakeId of the vehicle
        /// </summary>
        /// <value>Vehicle make id</value>
        public Guid MakeId { get; set; }
        /// <summary>
        /// Gets/Sets the ModelId value modelId of the vehicle
        /// </summary>
        /// <value>Vehicle model id</value>
        public Guid ModelId { get; set; }
        /// <summary>
        /// Gets/Sets the BodyId value BodyId of the vehicle
        /// </summary>
        /// <value>Vehicle body id</value>
        public Guid BodyId { get; set; }
        /// <summary>
        /// Gets/Sets the ColorId value ColorId of the vehicle
        /// </summary>
        /// <value> Vehicle color id</value>
        public Guid ColorId { get; set; }
    }
}
