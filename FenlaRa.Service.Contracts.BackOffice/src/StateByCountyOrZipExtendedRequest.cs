/*
 * Adds paging fields to the state by county or zip report request.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class StateByCountyOrZipExtendedRequest : StateByCountyOrZipReportRequest
    {
        /// <summary>
        /// The base constructor has already created Parameters; CurrentPage and Take then start at
        /// 0 and GetRecordCount at false.
        /// </summary>
        public StateByCountyOrZipExtendedRequest()
        {
            CurrentPage = 0;
            Take = 0;
            GetRecordCount = false;
        }

        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
