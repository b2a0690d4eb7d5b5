using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return extends infor od held tickets by given date
    /// </summary>
    public class GetHeldTicketByDateExtendedRequest : GetHeldTicketByDateRequest
    {
        public GetHeldTicketByDateExtendedRequest()
        {
            // Paging fields default to zero and GetRecordCount to false; Parameters come from
            // GetHeldTicketByDateRequest.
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
