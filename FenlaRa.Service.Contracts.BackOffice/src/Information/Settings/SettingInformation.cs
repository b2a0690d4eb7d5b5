namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System;
    using System.Runtime.Serialization;
    using Shared;

    /// <summary>
    /// setting information
    /// </summary>
    public class SettingInformation : BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingInformation"/> class.
        /// </summary>
        public SettingInformation()
        {
            // Id hides BaseInformation.Id with new, so this class carries two separate Id
            // properties. Setting it through a BaseInformation reference does not change this one,
            // and both are serialized.
            this.Id = Guid.Empty;
            this.Name = string.Empty;
            this.Description = string.Empty;
            // LastUpdate starts at the time the object is built, not at the time it is stored.
            this.LastUpdate = DateHelper.Now();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public new Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the last update.
        /// </summary>
        /// <value>
        /// The last update.
        /// </value>
        [DataMember]
        public DateTime LastUpdate { get; set; }
    }
}
