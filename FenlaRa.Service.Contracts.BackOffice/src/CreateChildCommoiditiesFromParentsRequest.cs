/*
 * Request that carries a list of parent commodities and a list of yards in one message. The
 * constructor creates both lists empty, so callers can add items straight away without creating
 * the lists first.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class CreateChildCommoiditiesFromParentsRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public CreateChildCommoiditiesFromParentsRequest()
            : base()
        {
            ParentCommodityList = new List<CommodityListInformation>();
            YardList = new List<YardListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> ParentCommodityList { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }
   }
}
