/*
 * Request that updates one validation result; Information holds the
 * GovernmentReportValidationResultInformation and, with no constructor here, stays null until a
 * caller assigns it.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class UpdateGovernmentReportValidationValueRequest : BaseRequest
    {
        #region Properties

        [DataMember]
        public GovernmentReportValidationResultInformation Information { get; set; }

        #endregion
    }
}
