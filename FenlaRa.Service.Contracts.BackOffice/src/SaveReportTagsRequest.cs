/*
 * Saves tags for the report in ReportId. UdlvId holds UserDefinedListValueQuickInformation objects
 * rather than Guids and starts as an empty list, while ReportId starts as Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveReportTagsRequest : BaseRequest
    {
        public SaveReportTagsRequest()
            : base()
        {
            ReportId = Guid.Empty;
            UdlvId   = new List<UserDefinedListValueQuickInformation>();
        }
        
        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> UdlvId { get; set; }
    }

    
}
