/*
 * Carries one report parameter to save, along with a sequence of report parameters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveReportParameterRequest : BaseRequest
    {
        public SaveReportParameterRequest()
            : base()
        {
            ReportParameterToSave = new ReportParameterInformation();
            // Both members are built here: the single parameter as a new object and the sequence
            // as an empty list. Neither is null on a new request.
            ReportParameterSequence = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> ReportParameterSequence { get; set; }

        [DataMember(IsRequired = true)]
        public ReportParameterInformation ReportParameterToSave { get; set; }
    }
}
