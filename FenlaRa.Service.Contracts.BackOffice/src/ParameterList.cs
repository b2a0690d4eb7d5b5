using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Holds a set of parameters with given parameter names
    /// </summary>
    [DataContract]
    public class ParameterList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterList" /> class.
        /// </summary>
        public ParameterList()
        {
            // Starts empty so callers can add without a null check; DataContractSerializer skips
            // constructors, so deserialized instances take the list from the required member
            // instead.
            Parameters = new List<ParameterInformation>();
        }

        /// <summary>
        /// List of parameters
        /// </summary>
        /// <value>The parameters.</value>
        [DataMember(IsRequired = true)]
        [XmlArray("Parameters")]
        [XmlArrayItem("Parameter", typeof(ParameterInformation))]
        public List<ParameterInformation> Parameters { get; set; }
    }
}
