/*
 * Summarizes one attached scale for a list: its number, code, name, make, model, port, settings
 * link and disabled flag.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AttachedScalesListInformation
    {
        /// <summary>
        /// The strings are set to empty so that a row built in code can be shown without null
        /// checks. The nullable CommPort and the IsDisabled flag keep their defaults of null and
        /// false.
        /// </summary>
        public AttachedScalesListInformation()
        {
            Id = Guid.Empty;
            ScaleCode = string.Empty;
            ScaleName = string.Empty;
            Make = string.Empty;
            Model = string.Empty;
            SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public int ScaleNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleCode { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleName { get; set; }

        [DataMember(IsRequired = true)]
        public string Make { get; set; }

        [DataMember(IsRequired = true)]
        public string Model { get; set; }

        [DataMember(IsRequired = true)]
        public int? CommPort { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
    }
}
