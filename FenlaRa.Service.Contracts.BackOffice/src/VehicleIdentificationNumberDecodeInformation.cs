/*
 * Result of decoding a vehicle identification number: decoded text, a validity flag, two optional
 * years, optional make, model and body style ids, and three added flags. The constructor creates
 * an empty DecodedText, so it is never null on an object built in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VehicleIdentificationNumberDecodeInformation
    {
        public VehicleIdentificationNumberDecodeInformation()
        {
            DecodedText = new VehicleIdentificationNumberDecodedTextInformation();
        }

        [DataMember(IsRequired = true)]
        public VehicleIdentificationNumberDecodedTextInformation DecodedText { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsValid { get; set; }

        /// <summary>
        /// Nullable and required, like the three ids below: the element must be present but may be
        /// nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? Year1 { get; set; }

        [DataMember(IsRequired = true)]
        public int? Year2 { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VehicleMakeId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VehicleModelId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? BodyStyleId { get; set; }

        /// <summary>
        /// AddedMake, AddedModel and AddedStyle are not set in the constructor and start false
        /// until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AddedMake { get; set; }

        [DataMember(IsRequired = true)]
        public bool AddedModel { get; set; }

        [DataMember(IsRequired = true)]
        public bool AddedStyle { get; set; }
    }
}
