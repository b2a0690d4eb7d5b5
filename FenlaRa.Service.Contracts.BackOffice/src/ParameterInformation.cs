/*
 * Describes one report parameter so that both DataContractSerializer and XmlSerializer can write
 * it. The DataMember attributes drive the first serializer and the XmlElement and XmlArray
 * attributes drive the second, and each serializer ignores the other's attributes. Separate typed
 * slots hold a text, date, Guid or bool value, and AvailableOptions holds the choices as
 * ParameterValueInformation items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ParameterInformation
    {
        /// <summary>
        /// XmlSerializer runs this constructor, so under it AvailableOptions starts as an empty
        /// list that read items are added to. DataContractSerializer skips the constructor and
        /// assigns whatever list it reads.
        /// </summary>
        public ParameterInformation()
        {
            AvailableOptions = new List<ParameterValueInformation>();
            TextValue = string.Empty;
            IsDisabled = false;
        }
        [DataMember(IsRequired = true)]
        [XmlElement("ParameterName")]
        public string ParameterName { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("Caption")]
        public string Caption { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("ParameterControlType", typeof(ReportParameterControlTypes))]
        public ReportParameterControlTypes ParameterControlType { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("DefaultValue")]
        public string DefaultValue { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("IsOptional")]
        public bool IsOptional { get; set; }
        [DataMember(IsRequired = true)]
        [XmlElement("IsDisabled")]
        public bool IsDisabled { get; set; }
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
        /// <summary>
        /// The array element and each item element are both named AvailableOptions, so the XML
        /// nests AvailableOptions elements inside an AvailableOptions element.
        /// </summary>
        [DataMember(IsRequired = true)]
        [XmlArray("AvailableOptions")]
        [XmlArrayItem("AvailableOptions", typeof(ParameterValueInformation))]
        public List<ParameterValueInformation> AvailableOptions { get; set; }
    }
}
