/*
 * Returns report rows as a list of ReportShimpentBrokerageProfitabilityInformation, together with
 * a list of ReportExtendedDateInfo taken from the Information namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ReportShimpentBrokerageProfitabilityResponse : BaseResponse
    {
        public ReportShimpentBrokerageProfitabilityResponse()
        {
            // Both lists start empty, so a fresh response holds empty collections rather than
            // null.
            this.DateRange = new List<Information.ReportExtendedDateInfo>();
            this.ReportInfo = new List<ReportShimpentBrokerageProfitabilityInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<Information.ReportExtendedDateInfo> DateRange { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportShimpentBrokerageProfitabilityInformation> ReportInfo { get; set; }
    }
}
