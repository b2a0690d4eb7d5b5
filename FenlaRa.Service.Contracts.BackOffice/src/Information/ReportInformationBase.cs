/*
 * Base for report result types, giving each one a list of report parameters. The list is created
 * empty in the constructor, so derived classes can add to it at once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public abstract class ReportInformationBase
    {
        public ReportInformationBase()
        {
            ReportParameterCollection = new List<BasicReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<BasicReportParameterInformation> ReportParameterCollection { get; set; }
    }
}
