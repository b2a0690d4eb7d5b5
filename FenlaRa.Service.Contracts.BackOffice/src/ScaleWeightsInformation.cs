/*
 * Carries the gross and tare weights and a scale name. Unlike the other contracts here, its
 * members are not IsRequired, so DataContractSerializer accepts a message that omits any of them.
 */
using System.Runtime.Serialization;



namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ScaleWeightsInformation
    {
        /// <summary>
        /// A deserialized instance that lacks ScaleName keeps null, because this constructor does
        /// not run during DataContractSerializer reads.
        /// </summary>
        public ScaleWeightsInformation()
        {
            ScaleName = string.Empty;
        }

        [DataMember]
        public decimal GrossWeight { get; set; }
        [DataMember]
        public decimal TareWeight { get; set; }
        [DataMember]
        public string ScaleName { get; set; }
    }
}
