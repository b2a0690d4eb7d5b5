/*
 * Request and response for saving identification images. The request carries the images in one
 * IdenitificationImagesInformation object and a nullable home yard id that starts as null.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class SaveIdentificationImagesRequest : BaseRequest {
		public SaveIdentificationImagesRequest() {
            Images = new IdenitificationImagesInformation();
            HomeYardNameId = null;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid? HomeYardNameId { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public IdenitificationImagesInformation Images { get; set; }
	}

	public class SaveIdentificationImagesResponse : BaseResponse {
		public SaveIdentificationImagesResponse() {
            
		}
	}

}
