/*
 * Request contract carrying the report parameters for the duplicate-customer report.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DuplicateCustomerReportRequest : RequestAndResponse.BaseRequest
    {
        public DuplicateCustomerReportRequest()
        {
            // Starts empty so parameters can be added directly.
            Parameters = new List< ReportParameterInformation >();
        }

        [DataMember( IsRequired = true )]
        public List< ReportParameterInformation > Parameters { get; set; }
    }
}
