using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Retrieve information for GL report.
    /// </summary>
    public class GetGeneralLedgerReportRequest : BaseRequest
    {
        public GetGeneralLedgerReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
            // Guid.Empty is only the default; callers set the currency id.
            DefaultCurrencyId = Guid.Empty;
            // The property shares its enum type's name; C# resolves DefaultScaleWeight.LB to the
            // enum member, so LB is the default unit.
            DefaultScaleWeight = DefaultScaleWeight.LB;
        }

        /// <summary>
        /// Default weight unit the yard supports.  Used for weight conversion.
        /// </summary>
        [DataMember(IsRequired=true)]
        public DefaultScaleWeight DefaultScaleWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
