/*
 * Response contract carrying a single integer Count, which the constructor sets to zero.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripsInProcessCountResponse : BaseResponse
    {
        public GetTripsInProcessCountResponse()
            : base()
        {
            this.Count = 0;
        }

         [DataMember( IsRequired=true )]
        public int Count { get; set; }
    }
}
