/*
 * Requests a contract status report by passing a list of report parameters. The reply holds the
 * report rows in a ReportInformation container, plus a separate list of contract types as
 * ReportExtendedGenericIdInformation entries. Every member starts empty in the constructors.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
#endregion

    public class ContractStatusReportRequest : BaseRequest
    {
        public ContractStatusReportRequest() { Parameters = new List<ReportParameterInformation>(); }
        
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
    
    public class ContractStatusReportResponse : BaseResponse
    {
        public ContractStatusReportResponse()
        {
            ReportData = new ReportInformation<ContractStatusReportInformation>();
            // The contract type list travels beside the report data rather than inside it, so a
            // caller has to read both members.
            ContractTypeList = new List<ReportExtendedGenericIdInformation>();
        }
        
        [DataMember(IsRequired = true)]
        public ReportInformation<ContractStatusReportInformation> ReportData { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedGenericIdInformation> ContractTypeList { get; set; }
    }

}
