/*
 * Request message carrying a list of LocalComputerSettingsTicketViewInformation in
 * SettingsTicketView; the constructor creates it empty, so a request sent unfilled holds a
 * zero-length list, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketViewListRequest : BaseRequest
    {
        public SaveTicketViewListRequest() :
            base()
        {
            SettingsTicketView = new List<LocalComputerSettingsTicketViewInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsTicketViewInformation> SettingsTicketView { get; set; }
    }
}
