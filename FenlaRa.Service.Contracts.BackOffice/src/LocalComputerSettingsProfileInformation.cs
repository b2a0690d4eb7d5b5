using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A data contract used to pass aggregated local computer settings profile data
    /// </summary>
    [DataContract]
    public class LocalComputerSettingsProfileInformation
    {
        /// <summary>
        /// Constructors this instance.
        /// </summary>
        public LocalComputerSettingsProfileInformation()
        {
            // An empty Guid here marks a profile not yet saved; unlike the other settings
            // contracts, no new key is generated, so callers must assign one before insert.
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            // LastUpdate starts at the current time so a new profile never carries
            // DateTime.MinValue into a required member.
            LastUpdate = DateHelper.Now();
        }

        ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>Gets or sets a Name value</summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        ///<summary>Gets or sets a Description value</summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        ///<summary>Gets or sets a LastUpdate value</summary>
        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }
    }
}
