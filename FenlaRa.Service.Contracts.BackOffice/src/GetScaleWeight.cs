/*
 * Request and response for reading a scale weight. The request can ask to cancel a read, and the
 * response returns the weight as a string together with a list of ScaleDebugInformation entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Get Scale Weight 
    public class GetScaleWeightRequest : BaseRequest {
		public GetScaleWeightRequest() {

            CancelReadRequest = false;
		}

		[DataMemberAttribute(IsRequired=true)]
        public Boolean CancelReadRequest { get; set; }
	}

	public class GetScaleWeightResponse : BaseResponse {

		public GetScaleWeightResponse() {
            // The weight is carried as text and starts empty, not null.
            ScaleWeight = String.Empty;
            DebugRead = new List<ScaleDebugInformation>();
		}

        [DataMemberAttribute(IsRequired = true)]
        public List<ScaleDebugInformation> DebugRead { get; set; }

        [DataMemberAttribute(IsRequired=true)]
        public String ScaleWeight { get; set; }
	}
    #endregion
}
