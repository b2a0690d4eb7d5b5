/*
 * Request contract carrying a list of report parameters plus CurrentPage, Take and GetRecordCount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PurchaseAdjustmentsExtendedRequest : BaseRequest
    {
        public PurchaseAdjustmentsExtendedRequest()
        {
            // Parameters starts as an empty list, so a request built in code can add entries
            // directly.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }

        /// <summary>
        /// No bounds are set here, so zero or negative CurrentPage and Take values pass through
        /// unchanged.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
