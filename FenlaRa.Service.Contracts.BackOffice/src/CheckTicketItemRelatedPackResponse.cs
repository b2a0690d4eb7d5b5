/*
 * Reports whether valid packs exist for the checked ticket items. It stays false until the service
 * sets it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTicketItemRelatedPackResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public bool ValidPacksExist { get; set; }

        public CheckTicketItemRelatedPackResponse()
        {
            this.ValidPacksExist = false;
        }
    }
}
