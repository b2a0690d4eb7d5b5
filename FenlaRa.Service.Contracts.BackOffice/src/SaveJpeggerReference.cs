/*
 * Request and response for saving a Jpegger reference. The request pairs capture data with a
 * string JpeggerId, both set non-null in the constructor, and the response adds no members of its
 * own.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveJpeggerReferenceRequest : BaseRequest {
		public SaveJpeggerReferenceRequest() {
            CaptureData = new JpeggerCameraCaptureInformation();
            JpeggerId = string.Empty;
		}

        [DataMember(IsRequired = true)]
        public JpeggerCameraCaptureInformation CaptureData { get; set; }

        [DataMember(IsRequired = true)]
        public string JpeggerId { get; set; }

    }

    public class SaveJpeggerReferenceResponse : BaseResponse {
		
		public SaveJpeggerReferenceResponse() {
            
		}
	}
}
