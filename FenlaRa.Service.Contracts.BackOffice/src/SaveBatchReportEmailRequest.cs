/*
 * Request contract carrying one BatchReportEmailInformation, a list of EmailListInformation and a
 * list of report templates typed as ReportTemplateInformation of ReportInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveBatchReportEmailRequest : BaseRequest
    {
        public SaveBatchReportEmailRequest()
        {
            // All three members are created in the constructor, so a request built in code starts
            // with an empty BatchReportEmailInformation and two empty lists rather than nulls, and
            // code can add emails and templates directly.
            BatchReportEmailInformation = new Information.BatchReportEmailInformation();
            EmailListInformationList = new List<Information.EmailListInformation>();
            ReportTemplateInformationList = new List<Information.ReportTemplateInformation<Information.ReportInformation>>();
        }

        [DataMember(IsRequired = true)]
        public Information.BatchReportEmailInformation BatchReportEmailInformation { get; set; }

        [DataMember(IsRequired = true)]
        public List<Information.EmailListInformation> EmailListInformationList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Information.ReportTemplateInformation<Information.ReportInformation>> ReportTemplateInformationList { get; set; }
    }
}
