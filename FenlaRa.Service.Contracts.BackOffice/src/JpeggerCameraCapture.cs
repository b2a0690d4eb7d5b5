/*
 * Request and response for a Jpegger camera capture. The request carries capture data, a scan flag
 * and a yard id, and the response returns the captured bytes.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
	public class JpeggerCameraCaptureRequest : BaseRequest {
		public JpeggerCameraCaptureRequest() {
            IsScan = false;
            CaptureData = new JpeggerCameraCaptureInformation();
            YardId = System.Guid.Empty;
		}

        [DataMember(IsRequired = true)]
        public bool IsScan { get; set; }

        [DataMember(IsRequired = true)]
        public JpeggerCameraCaptureInformation CaptureData { get; set; }

		[DataMember(IsRequired=true)]
        public System.Guid YardId { get; set; }        

    }

    [DataContract]
	public class JpeggerCameraCaptureResponse : BaseResponse {
		public JpeggerCameraCaptureResponse() {
            
		}

        /// <summary>
        /// Unlike the other members, LiveCaptureCamera is not set by the constructor, so it stays
        /// null until the capture bytes are assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] LiveCaptureCamera { get; set; }

	}
}
