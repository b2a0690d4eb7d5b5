/*
 * Bundles a related ticket id, its freight rates and an optional callback that takes a Guid. The
 * constructor stores them as given, and CallBack is null when omitted.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class FreightTicketInfo 
    {
        public Guid RelatedTicketId;
        public IEnumerable<FreightRateDataModel> Rates;         
        public Action<Guid> CallBack;             

        public FreightTicketInfo(Guid relatedTicketId, IEnumerable<FreightRateDataModel> rates, Action<Guid> callBack = null)
        {
           
                RelatedTicketId = relatedTicketId;
                Rates = rates;
                CallBack = callBack;
        }
   
    }

  
}
