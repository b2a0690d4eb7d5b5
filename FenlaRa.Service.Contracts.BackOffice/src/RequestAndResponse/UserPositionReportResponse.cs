/*
 * Response wrapping user position rows in the generic ReportInformation container, the same
 * wrapper the purchases-by-commodity response uses for its data.
 */
#region

using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class UserPositionReportResponse : BaseResponse
    {
        public UserPositionReportResponse()
        {
            // Created in the constructor, so UserPosition is not null on a newly built response.
            UserPosition = new ReportInformation<UserPositionReportInformation>();
        }

        /// <summary>
        ///     Gets or sets the user position.
        /// </summary>
        /// <value>The user position.</value>
        [DataMember(IsRequired = true)]
        public ReportInformation<UserPositionReportInformation> UserPosition { get; set; }
    }
}
