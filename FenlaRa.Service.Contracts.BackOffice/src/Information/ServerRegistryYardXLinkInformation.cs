/*
 * Links a server registry entry to a yard. It holds both the two Ids and the full objects they
 * refer to.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class ServerRegistryYardXLinkInformation
    {
        /// <summary>
        /// Building this object also builds a ServerRegistryInformation and a YardInformation.
        /// Nothing here keeps ServerRegistryId or YardId in step with the Ids inside those objects,
        /// so callers must set both.
        /// </summary>
        public ServerRegistryYardXLinkInformation()
        {
            Id = Guid.Empty;
            ServerRegistryId = Guid.Empty;
            YardId = Guid.Empty;
            ServerRegistryInformation = new ServerRegistryInformation();
            YardInformation = new YardInformation();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ServerRegistryId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public ServerRegistryInformation ServerRegistryInformation { get; set; }

        [DataMember(IsRequired = true)]
        public YardInformation YardInformation { get; set; }
    }
}
