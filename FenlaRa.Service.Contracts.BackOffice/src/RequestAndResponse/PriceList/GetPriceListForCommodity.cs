/*
 * Looks up price list values for one commodity and returns them through
 * SearchResponse<SpecialPriceListValueInformation>. The request pairs the commodity identifier
 * with a ValidOnly flag, and both are required data members.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.PriceList;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetPriceListForCommodityRequest : BaseRequest
    {
        #region Public Constructors

        public GetPriceListForCommodityRequest()
        {
            // Defaults are ValidOnly false and CommodityId Guid.Empty, so a new request names no
            // commodity until one is assigned.
            ValidOnly = false;
            CommodityId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// As a bool it always holds a value, so false is sent explicitly rather than being left
        /// out.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ValidOnly { get; set; }

        #endregion Public Properties
    }

    public class GetPriceListForCommodityResponse : SearchResponse<SpecialPriceListValueInformation>
    {
        #region Public Constructors

        public GetPriceListForCommodityResponse()
        {
        }

        #endregion Public Constructors
    }
}
