/*
 * Holds one report parameter as three strings: its type, description and value. The constructor
 * sets each to an empty string, so a new instance never carries nulls.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class BasicReportParameterInformation
    {
        public BasicReportParameterInformation()
        {
            Type = string.Empty;
            Description = string.Empty;
            Value = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Value { get; set; }
    }
}
