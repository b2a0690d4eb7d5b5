namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Provides for retrieving and setting baseline information about an container
    /// assigned to a particular trip.
    /// </summary>
    [DataContract]
    public class MobileDispatchContainerXLinkInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileDispatchContainerXLinkInformation" /> class.
        /// </summary>
        public MobileDispatchContainerXLinkInformation()
        {
            // Each new instance gets a fresh Id. Code that means to update an existing link must
            // copy the stored Id over this one, or it will be treated as a new row.
            Id = Guid.NewGuid();
            DispatchTaskId = Guid.Empty;
            ContainerId = Guid.Empty;
            IsUpdateRequired = false;
            MobileUpdateType = 0;
            // This timestamp is taken in UTC. Any comparison with local times must convert first.
            EntryDate = DateTime.UtcNow;
            UserId = Guid.Empty;
            // Latitude and Longitude default to 0,0, which is a real coordinate. Zero cannot be
            // told apart from an unreported position.
            Latitude = 0.0M;
            Longitude = 0.0M;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember (IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the dispatch task id.
        /// </summary>
        /// <value>The dispatch task id.</value>
        [DataMember (IsRequired = true)]
        public Guid DispatchTaskId { get; set; }

        /// <summary>
        /// Gets or sets the container id.
        /// </summary>
        /// <value>The container id.</value>
        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MobileDispatchContainerXLinkInformation" /> is IsUpdateRequired.
        /// </summary>
        /// <value><c>true</c> if IsUpdateRequired; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = true)]
        public bool IsUpdateRequired { get; set; }

        /// <summary>
        /// Gets or sets the mobilet update type.
        /// </summary>
        /// <value>The mobilet update type.</value>
        [DataMember(IsRequired = true)]
        public int MobileUpdateType { get; set; }

        /// <summary>
        /// Gets or sets the entry date.
        /// </summary>
        /// <value>The entry date.</value>
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the Latitude.
        /// </summary>
        /// <value>The Latitude.</value>
        [DataMember(IsRequired = true)]
        public decimal Latitude{ get; set; }

        /// <summary>
        /// Gets or sets the Longitude.
        /// </summary>
        /// <value>The Longitude.</value>
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
    }
}
