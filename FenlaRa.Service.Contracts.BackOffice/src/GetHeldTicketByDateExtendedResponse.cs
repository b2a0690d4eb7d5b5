using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response with held ticket infor by given date
    /// </summary>
    public class GetHeldTicketByDateExtendedResponse : GetHeldTicketByDateResponse
    {
        public GetHeldTicketByDateExtendedResponse()
        {
            // Adds RecordCount to the base response; it stays zero unless the service sets it.
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
