/*
 * Name/value pair in a data contract; deserialization fails without ParamName but accepts a
 * message with no ParamValue.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CustomParameter
    {
        [DataMember(IsRequired = true)]
        public string ParamName { get; set; }

        [DataMember(IsRequired = false)]
        public string ParamValue { get; set; }
    }
}
