/*
 * Carries only the response side of a GL sales report. The report rows are wrapped in the generic
 * ReportInformation container, typed to GLSalesReportInformation and created empty by the
 * constructor.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
#region references
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using System.Runtime.Serialization;
#endregion

    public class GLSalesReportResponse : BaseResponse
    {
        public GLSalesReportResponse() { ReportData = new ReportInformation<GLSalesReportInformation>(); }

        [DataMember(IsRequired = true)]
        public ReportInformation<GLSalesReportInformation> ReportData { get; set; }
    }
}
