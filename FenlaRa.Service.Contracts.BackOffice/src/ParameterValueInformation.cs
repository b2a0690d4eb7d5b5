/*
 * Holds one value offered for a report parameter, with a Sequence number and typed text, date,
 * Guid and bool slots. It uses the same paired DataMember and XmlElement attributes as
 * ParameterInformation.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ParameterValueInformation
    {
        /// <summary>
        /// DateValue, GuidValue and BoolValue are not set here, so they start at DateTime.MinValue,
        /// Guid.Empty and false.
        /// </summary>
        public ParameterValueInformation()
        {
            Value = string.Empty;
            Sequence = 0;
            TextValue = string.Empty;
        }
        [DataMember(IsRequired = true)]
        [XmlElement("Value")]
        public string Value { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("Sequence")]
        public int Sequence { get; set; } 
        [DataMember(IsRequired = true)]
        [XmlElement("TextValue")]
        public string TextValue { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("DateValue")]
        public DateTime DateValue { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("GuidValue")]
        public Guid GuidValue { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("BoolValue")]
        public bool BoolValue { get; set; }

    }
}
