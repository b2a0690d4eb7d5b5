using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.License
{
    /// <summary>
    /// One licence usage count of a given type. It has no constructor, so Number starts at 0.
    /// </summary>
    public class UsageNumberInformation
    {
        /// <summary>
        /// This is the type of usage discovered the usage number (Employees,Workstations,Yards,etc)
        /// </summary>
        [DataMember]
        public UsageNumberType UsageNumberType { get; set; }
        
        /// <summary>
        /// This is the value of the usage for a given month or Usage Number Type (Employees,Workstations,Yards,etc).
        /// </summary>
        [DataMember]
        public long Number { get; set; }
    }
}
