/*
 * Request and response pairs for commodity pricing lookups: all commodities with prices under a
 * nullable yard id, the commodities in one price list, the price lists for one commodity, and a
 * parameter-driven commodity report. Three of the responses return lists of the same
 * ExportImportCommodityPriceInformation rows. The report response instead wraps
 * CommodityReportInformation rows in a ReportInformation container. Each constructor sets its
 * collection to an empty instance and each id to Guid.Empty or null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Get All Commodities And Costs (Price List)
    public class GetAllCommoditiesAndPriceResponse : BaseResponse {

       public GetAllCommoditiesAndPriceResponse() {

       AllCommoditiesAndPrice = new List<ExportImportCommodityPriceInformation>();
       }

        [DataMemberAttribute(IsRequired =true)]
        public List<ExportImportCommodityPriceInformation> AllCommoditiesAndPrice { get; set; }
 	}

    public class GetAllCommoditiesAndPriceRequest : BaseRequest {
        public GetAllCommoditiesAndPriceRequest() {
            // Starts as null, which is distinct from Guid.Empty. The nullable type lets a request
            // be sent with no yard id at all.
            YardId = null;
        }

        [DataMemberAttribute(IsRequired = true)]
        public Guid? YardId { get; set; }

    }

    #endregion

    #region Get Commodities For One Price List
    public class GetCommoditiesForOnePriceListRequest : BaseRequest {
        public GetCommoditiesForOnePriceListRequest() {
            PriceListId = Guid.Empty;
        }

		[DataMemberAttribute(IsRequired=true)]
        public Guid PriceListId { get; set; }
 	}

    public class GetCommoditiesForOnePriceListResponse : BaseResponse {

        public GetCommoditiesForOnePriceListResponse() {

            CommoditiesForOnePriceList = new List<ExportImportCommodityPriceInformation>();
        }

		[DataMemberAttribute(IsRequired=true)]
        public List<ExportImportCommodityPriceInformation> CommoditiesForOnePriceList { get; set; }
	}
    #endregion

    #region Get Price List For One Commodity 
    /// <summary>
    /// Unlike the other requests in this file, this one is driven by a list of report parameters
    /// rather than a single id.
    /// </summary>
    public class GetCommodityReportRequest : BaseRequest {

        public GetCommodityReportRequest() {

            Parameters = new List<ReportParameterInformation>();
        }

        [DataMemberAttribute(IsRequired = true)]
        public List <ReportParameterInformation> Parameters { get; set; }
    }

    public class GetCommodityReportResponse : BaseResponse 
    {

        public GetCommodityReportResponse() {
            // The report container is created here, so a new response exposes an empty report
            // rather than null.
            CommodityLineItems = new Information.Report.ReportInformation<CommodityReportInformation>();
        }

        [DataMemberAttribute(IsRequired = true)]
        public Information.Report.ReportInformation<CommodityReportInformation> CommodityLineItems { get; set; }
    }

    public class GetPriceListForOneCommodityRequest : BaseRequest 
    {
        public GetPriceListForOneCommodityRequest() 
        {
            CommodityId = Guid.Empty;
        }

		[DataMemberAttribute(IsRequired=true)]
        public Guid CommodityId { get; set; }
	}

    public class GetPriceListForOneCommodityResponse : BaseResponse 
    {
        public GetPriceListForOneCommodityResponse() 
        {
            PriceListForOneCommodity = new List<ExportImportCommodityPriceInformation>();
        }

		[DataMemberAttribute(IsRequired=true)]
        public List<ExportImportCommodityPriceInformation> PriceListForOneCommodity { get; set; }
	}
    #endregion
}
