/*
 * Request and response pairs for listing reports: all reports, reports in one user-defined
 * category, and a single report looked up by type name. The list responses return
 * ReportQuickInformation items in lists created empty. The type-name response returns one item
 * that starts as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Get All Reports
    public class GetAllReportRequest : BaseRequest {
       public GetAllReportRequest() {}
	}

	public class GetAllReportResponse : BaseResponse 
    {
		public GetAllReportResponse() {
            ReportItems = new List<ReportQuickInformation>();
		}
        

        [DataMemberAttribute(IsRequired = true)]
        public List<ReportQuickInformation> ReportItems { get; set; }
	}
    #endregion
    #region Get Report By User Defined Category
    public class GetReportByCategoryRequest : BaseRequest 
    {
        public GetReportByCategoryRequest() {
            UserDefinedValueId = Guid.Empty;
            // Both members are marked required, so a request meant to select all still carries a
            // UserDefinedValueId, which is Guid.Empty unless set.
            SelectAll = false;
        }

        [DataMemberAttribute(IsRequired = true)]
        public bool SelectAll { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public Guid UserDefinedValueId { get; set; }
    }

    public class GetReportByCategoryResponse : BaseResponse {
        public GetReportByCategoryResponse() {

            ReportItems = new List<ReportQuickInformation>();
        }


        [DataMemberAttribute(IsRequired = true)]
        public List<ReportQuickInformation> ReportItems { get; set; }
    }
    #endregion
    #region Get Report By Type Name

    public class GetReportByTypeNameRequest : BaseRequest {

        public GetReportByTypeNameRequest() {
            TypeName = String.Empty;
        }

        [DataMemberAttribute(IsRequired = true)]
        public String TypeName { get; set; }
    }

    public class GetReportByTypeNameResponse : BaseResponse {

        public GetReportByTypeNameResponse() {

            // Unlike the list responses, Report starts as null, so code reading a response must
            // check for null before using it.
            Report = null;
        }


        [DataMemberAttribute(IsRequired = true)]
        public ReportQuickInformation Report { get; set; }
    }
    #endregion


}
