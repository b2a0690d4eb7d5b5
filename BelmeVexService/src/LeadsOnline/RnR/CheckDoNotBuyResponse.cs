/*
 * Result of a LeadsOnline Do Not Buy check, extending the base success flag and fault details.
 */
using System.Collections.Generic;
using BelmeVexService.LeadsOnline.Classes;

namespace BelmeVexService.LeadsOnline.RnR
{
    public class CheckDoNotBuyResponse : LeadsOnlineBelmeVexServiceBaseResponse
    {
        public List<DoNotBuyInfo> DoNotBuyInfos { get; set; }

        public CheckDoNotBuyResponse()
        {
            // Created empty so ParseSoapResponse can add matches straight away without a null
            // check.
            this.DoNotBuyInfos = new List<DoNotBuyInfo>();
        }
    }
}
