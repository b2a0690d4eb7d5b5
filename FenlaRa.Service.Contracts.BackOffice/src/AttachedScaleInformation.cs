/*
 * Holds the full configuration of one attached scale: its identity and settings link, unit of
 * measure, manual and short-scale flags, manual-entry values, serial-port parameters and camera
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AttachedScaleInformation
    {
        /// <summary>
        /// Only UnitsOfMeasureId gets an explicit default. Every string member starts null, so an
        /// instance built in code carries null names until they are assigned.
        /// </summary>
        public AttachedScaleInformation()
        {
            UnitsOfMeasureId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitsOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitsOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleName { get; set; }

        [DataMember(IsRequired = true)]
        public int ScaleNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsManualScale { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsShortScale { get; set; }

        [DataMember(IsRequired = true)]
        public int GrossWeightManualEntry { get; set; }

        [DataMember(IsRequired = true)]
        public int TareWeightManualEntry { get; set; }

        /// <summary>
        /// The port parameters are nullable, so a scale can be sent without them. IsRequired still
        /// demands each element, but it may be nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? CommPort { get; set; }

        [DataMember(IsRequired = true)]
        public int? BaudRate { get; set; }

        [DataMember(IsRequired = true)]
        public int? ScaleParity { get; set; }

        /// <summary>
        /// DataStop is text, unlike the other port settings, which are nullable ints.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DataStop { get; set; }

        [DataMember(IsRequired = true)]
        public int? NumberOfMatchingRead { get; set; }

        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }

        [DataMember(IsRequired = true)]
        public string ThumbnailCamera { get; set; }
    }
}
