/*
 * Two serializable contracts describe container types and truck types. Each has a generated Id,
 * text fields, an icon color and a list of Guids pointing at the other kind of type. A container
 * type lists truck types in RelatedTruckTypes, and a truck type lists container types in
 * RelatedContainerTypes; nothing here keeps the two lists in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContainerTypeInformation
    {
        /// <summary>
        /// Gives each new instance its own Guid and empty rather than null strings.
        /// RelatedTruckTypes is not assigned, so it stays null until a caller sets it.
        /// </summary>
        public ContainerTypeInformation()
        {
            Id = Guid.NewGuid();
            Type = string.Empty;
            Description = string.Empty;
            Notes = string.Empty;
            TagRequired =false;
            AllowOverride = false;
            // "#000000" is the hex RGB form of black, the starting icon color.
            IconColor = "#000000";
        }

        /// <summary>
        /// Every member is marked IsRequired, so when DataContractSerializer reads a message that
        /// omits any of them, it fails instead of leaving a default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public bool TagRequired { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllowOverride { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> RelatedTruckTypes { get; set; }

        [DataMember(IsRequired = true)]
        public string IconColor { get; set; }
    }

    [DataContract]
    public class TruckTypeInformation
    {
        public TruckTypeInformation()
        {
            Id = Guid.NewGuid();
            Type = string.Empty;
            Description = string.Empty;
            Notes = string.Empty;
            // RelatedContainerTypes is not assigned here either and starts null.
            IconColor = "#000000";
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> RelatedContainerTypes { get; set; }

        [DataMember(IsRequired = true)]
        public string IconColor { get; set; }

    }
}
