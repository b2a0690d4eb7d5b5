/*
 * Defines messages for the LeadsOnline data, report, log and settings calls. GetLeadsOnlineData
 * takes a yard id and returns both a LeadsOnlineLogInformation and a
 * LeadsOnlineSettingsInformation. Those are the same types the two save requests send back, one at
 * a time. The report request wraps a LeadsOnlineReportInformation, and its response returns a list
 * of strings. Constructors create every nested object and list, so new messages have no null
 * members.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLeadsOnlineDataRequest : BaseRequest
    {
        public GetLeadsOnlineDataRequest()
        {
            // YardId stays Guid.Empty until the caller sets the yard whose data is wanted.
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetLeadsOnlineDataResponse : BaseResponse
    {
        public GetLeadsOnlineDataResponse()
        {
            LeadsLog = new LeadsOnlineLogInformation();
            // Both parts are created up front, so a reader can use either one of a new response
            // without a null check.
            LeadsOnlineSettings = new LeadsOnlineSettingsInformation();
        }

        [DataMember(IsRequired = true)]
        public LeadsOnlineLogInformation LeadsLog { get; set; }
        [DataMember(IsRequired = true)]
        public LeadsOnlineSettingsInformation LeadsOnlineSettings { get; set; }
    }

    public class GetLeadsOnlineReportRequest : BaseRequest
    {
        public GetLeadsOnlineReportRequest()
        {
            LeadsOnlineReportInfo = new LeadsOnlineReportInformation();
        }

        [DataMember(IsRequired = true)]
        public LeadsOnlineReportInformation LeadsOnlineReportInfo { get; set; }
    }

    public class GetLeadsOnlineReportResponse : BaseResponse
    {
        public GetLeadsOnlineReportResponse()
        {
            // The report comes back as a list of strings rather than one string. Any joining is
            // left to the receiver.
            CsvStringLineList = new List<string>();
        }

        [DataMember(IsRequired = true)]
        public List<string> CsvStringLineList { get; set; }

    }

    public class SaveLeadsOnlineLogRequest : BaseRequest
    {
        public SaveLeadsOnlineLogRequest()
        {
            LeadsLog = new LeadsOnlineLogInformation();
        }

        /// <summary>
        /// This is the same log type GetLeadsOnlineDataResponse returns, so a loaded log can be
        /// changed and sent back here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public LeadsOnlineLogInformation LeadsLog { get; set; }
    }

    public class SaveLeadsOnlineLogResponse : BaseResponse
    {
    }

    public class SaveLeadsOnlineSettingsRequest : BaseRequest
    {
        public SaveLeadsOnlineSettingsRequest()
        {
            LeadsOnlineSettings = new LeadsOnlineSettingsInformation();
        }

        [DataMember(IsRequired = true)]
        public LeadsOnlineSettingsInformation LeadsOnlineSettings { get; set; }
    }

    public class SaveLeadsOnlineSettingsResponse : BaseResponse
    {

    }
}
