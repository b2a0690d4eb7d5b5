/*
 * Request for the CashierReport01 selection holding only a list of report parameters, which starts
 * empty rather than null so entries can be added directly.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CashierReport01SelectionRequest : BaseRequest
    {
        public CashierReport01SelectionRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
