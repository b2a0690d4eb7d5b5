using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// LoadChildCommoditiesResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class LoadChildCommoditiesResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public LoadChildCommoditiesResponse()
		{
            // Both lists start empty rather than null. CommodityList holds commodity details,
            // while Commodities holds only ids.
            CommodityList = new List<CommodityListInformation>();
            Commodities = new List<Guid>();
        }

        /// <summary>
        /// List of completed commodities for the spot market type
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> Commodities { get; set; }

        /// <summary>
        /// List of unique commidies for the current inentory item's type
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> CommodityList { get; set; }

    }
}
