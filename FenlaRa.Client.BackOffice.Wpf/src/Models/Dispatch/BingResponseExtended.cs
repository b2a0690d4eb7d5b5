/*
 * Pairs a BingResponse with the address models behind it; the constructor starts RequestObjects
 * empty so callers can add to it without a null check.
 */
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class BingResponseExtended {

        public BingResponseExtended() {
            RequestObjects = new List<MapAddressDataModel>();
        }

        public BingResponse BingResponse { get; set; }
        public List<MapAddressDataModel> RequestObjects { get; set; }
        public MapAddressDataModel RelatedData { get; set; }
    }
}
