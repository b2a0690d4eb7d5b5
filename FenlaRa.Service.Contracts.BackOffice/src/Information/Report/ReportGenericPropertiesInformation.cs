/*
 * Carries a report's parameter list, four separate quick-date lists, a tag string and three yes/no
 * flags; every member is required, so DataContractSerializer rejects input that omits any of them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Report
{
    [DataContract]
    public class ReportGenericPropertiesInformation
    {
        public ReportGenericPropertiesInformation()
        {
            // Lists start empty and ReportTag empty, so a new instance serializes no null list or
            // string; the three flags need no setup because bool defaults to false.
            ReportParameterList = new List<ReportParameterInformation>();
            QuickDates = new List<QuickDateInformation>();
            QuickDates2 = new List<QuickDateInformation>();
            QuickDates3 = new List<QuickDateInformation>();
            // CompareQuickDates is its own list, separate from QuickDates, QuickDates2 and
            // QuickDates3.
            CompareQuickDates = new List<QuickDateInformation>();
            ReportTag = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> ReportParameterList { get; set; }

        [DataMember(IsRequired = true)]
        public List<QuickDateInformation> QuickDates { get; set; }

        [DataMember(IsRequired = true)]
        public List<QuickDateInformation> QuickDates2 { get; set; }

        [DataMember(IsRequired = true)]
        public List<QuickDateInformation> QuickDates3 { get; set; }

        [DataMember(IsRequired = true)]
        public List<QuickDateInformation> CompareQuickDates { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportTag { get; set; }

        [DataMember(IsRequired = true)]
        public bool YesNoSpecial { get; set; }

        [DataMember(IsRequired = true)]
        public bool YesNoMonth { get; set; }

        [DataMember(IsRequired = true)]
        public bool YesNoWeek { get; set; }
    }
}
