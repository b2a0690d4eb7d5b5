/*
 * On success the list is replaced by the deserialized matches; on any error it stays empty.
 */
using System.Collections.Generic;
using BelmeVexService.OhioDps.Classes;

namespace BelmeVexService.OhioDps.RnR
{
    public class DoNotBuySearchResponse : OhioDpsBelmeVexServiceBaseResponse
    {
        public List<DoNotBuyData> DoNotBuyData { get; set; }

        public DoNotBuySearchResponse()
        {
            this.DoNotBuyData = new List<DoNotBuyData>();
        }
    }
}
