/*
 * Holds two data contracts for a registered client machine. The basic one has an id, name,
 * description and IP address. The derived full form adds the linked server registry, version
 * details, runtime and OS strings, a 64-bit flag, a tick count, login and logout times, audit
 * dates and a settings id.
 */
using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class BasicClientRegistryInformation
    {
        public BasicClientRegistryInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            IpAddress = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string IpAddress { get; set; }
    }


    [DataContract]
    public class ClientRegistryInformation : BasicClientRegistryInformation
    {
        /// <summary>
        /// The base constructor runs first, so Id, Name, Description and IpAddress are also
        /// initialized; the nested ServerRegistryInformation and VersionInformation are created
        /// empty, so a new instance can be read without null checks.
        /// </summary>
        public ClientRegistryInformation()
        {
            ServerRegistryInformation = new ServerRegistryInformation();
            // ServerRegistryId starts as Guid.Empty, not null, while SettingsId is never assigned
            // and stays null, so code that tells unset from set has to treat the two ids
            // differently.
            ServerRegistryId = Guid.Empty;
            VersionInformation = new VersionInformation();
            CLRVersion = string.Empty;
            OSVersion = string.Empty;
            Is64BitOs = false;
            TickCount = 0;
            LastLogin = DateHelper.Now();
            // LastLogout and DateModified start null, whereas LastLogin and DateCreated take
            // DateHelper.Now() at construction.
            LastLogout = null;
            DateCreated = DateHelper.Now();
            DateModified = null;
        }

        [DataMember(IsRequired = true)]
        public ServerRegistryInformation ServerRegistryInformation { get; set; }

        [DataMember(IsRequired = true)]
        public VersionInformation VersionInformation { get; set; }

        [DataMember(IsRequired = true)]
        public string CLRVersion { get; set; }

        [DataMember(IsRequired = true)]
        public string OSVersion { get; set; }

        [DataMember(IsRequired = true)]
        public bool Is64BitOs { get; set; }

        [DataMember(IsRequired = true)]
        public int TickCount { get; set; }


        [DataMember(IsRequired = true)]
        public DateTime LastLogin { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LastLogout { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? SettingsId { get; set; }


        [DataMember(IsRequired = true)]
        public Guid? ServerRegistryId { get; set; }
    }
}
