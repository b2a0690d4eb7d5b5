/*
 * Generic report payload: a list of rows of type T plus the report's parameters, unit conversions
 * and commodity types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Report
{
    public class ReportInformation<T>
    {
        public ReportInformation()
        {
            // All four lists start empty, so a report with no rows still carries empty collections
            // rather than null.
            Collection = new List<T>();
            ReportParameterCollection = new List<ReportParameterInformation>();
            ReportUnitConversionList = new List<ReportUnitConversionInformation>();
            ReportCommodityTypeList = new List<ReportCommodityTypeListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> ReportParameterCollection { get; set; }

        [DataMember]
        public List<T> Collection { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportUnitConversionInformation> ReportUnitConversionList { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportCommodityTypeListInformation> ReportCommodityTypeList { get; set; }
    }
}
