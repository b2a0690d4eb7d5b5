namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    #region using statements

    using System;
    using CODE.Framework.Wpf.Mvvm;

    #endregion

    /// <summary>
    /// Presentation model for Location.
    /// </summary>
    public class LocationRowDataLookupViewModel : ViewModel
    {
        /// <summary>
        /// Row owned by the location given here; the id is stored as passed and not checked.
        /// </summary>
        public LocationRowDataLookupViewModel(Guid locationId)
        {
            // A new row gets a fresh Id and starts empty and not in use; Activated keeps its
            // default of false.
            Id = Guid.NewGuid();
            LocationId = locationId;
            Name = string.Empty;
            Description = string.Empty;
            RowInUse = false;
        }

        /// <summary>Gets or sets the activated.</summary>
        public bool Activated { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the system-wide unique identifier (GUID) for the object.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the location identifier.</summary>
        public Guid LocationId { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the row in use.</summary>
        public bool RowInUse { get; set; }
    }
}
