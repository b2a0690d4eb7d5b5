/*
 * Describes a report by name, description, whether a user created it and its FormType, adding
 * these to the members of BaseInformation; with no constructor, Name and Description start null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Report
{
    public class BasicReportInformation : BaseInformation
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool UserCreated { get; set; }
        [DataMember]
        public FormType FormType { get; set; }
    }
}
