/*
 * Reply listing validation fields as GovernmentReportValidationFieldInformation items; the
 * constructor starts with an empty List, so a reply with no fields carries zero items rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportValidationFieldCollectionResponse : BaseResponse
    {
        public GetGovernmentReportValidationFieldCollectionResponse()
        {
            GovernmentReportValidationFieldCollection = new List<GovernmentReportValidationFieldInformation>();
        }

        /// <summary>
        /// Declared as ICollection, so readers cannot index into it without a cast, even though a
        /// List is stored.
        /// </summary>
        [DataMember]
        public ICollection<GovernmentReportValidationFieldInformation> GovernmentReportValidationFieldCollection { get; set; }
    }
}
