using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Adds paging to the summary scale purchase request; the base filters still apply.
    /// </summary>
    public class SummaryScalePurchaseExtendedRequest : SummaryScalePurchaseRequest
    {
        public SummaryScalePurchaseExtendedRequest()
        {
            // Defaults ask for page 0 with a take of 0 and no count until the caller sets them.
            CurrentPage = 0;
            Take = 0;
            GetRecordCount = false;
        }

        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        /// <summary>
        /// If true, results will include a record count. If set to false results will not include a count.  False is default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
