/*
 * Response message returning a list of LocalComputerSettingsTicketViewInformation in
 * SettingsTicketView, created empty by the constructor so a result with no entries is a
 * zero-length list, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketViewListResponse : BaseResponse
    {
        public GetTicketViewListResponse()
            : base()
        {
            SettingsTicketView = new List<LocalComputerSettingsTicketViewInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsTicketViewInformation> SettingsTicketView { get; set; }
    }
}
