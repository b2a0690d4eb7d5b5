/*
 * Response message returning a tile layout: a list of TicketViewListFieldInformation fields, a
 * list of SortFieldInformation sort entries and two flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomTileLayoutResponse : BaseResponse
    {
        public GetCustomTileLayoutResponse() :
            base()
        {
            // The constructor creates both lists empty and sets both flags false, so a response
            // built in code with nothing filled in reports no fields, no sort order and neither
            // flag set.
            TileFields = new List<TicketViewListFieldInformation>();
            CurrentDateOnly = false;
            ThisMenuOnly = false;
            SortOrderList = new List<SortFieldInformation>();
        }

        [DataMember(IsRequired = true)]
        public bool CurrentDateOnly { get; set; }

        [DataMember(IsRequired = true)]
        public List<SortFieldInformation> SortOrderList { get; set; }

        [DataMember(IsRequired = true)]
        public bool ThisMenuOnly { get; set; }

        [DataMember(IsRequired = true)]
        public List<TicketViewListFieldInformation> TileFields { get; set; }
    }
}
