/*
 * Request and response for listing cameras from a Jpegger endpoint given by IP address and port.
 * Both classes carry [DataContract], so only their members marked [DataMember] take part in data
 * contract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
	public class GetJpeggerCameraListRequest : BaseRequest {
		public GetJpeggerCameraListRequest() {
		    IpAddress = string.Empty;
            // The address starts empty and the port at zero, so both must be set before the
            // request names a real endpoint.
            IpPort = 0;
		}

		[DataMember(IsRequired=true)]
        public string IpAddress { get; set; }

        [DataMember(IsRequired=true)]
        public int IpPort { get; set; }
        
	}

    [DataContract]
	public class GetJpeggerCameraListResponse : BaseResponse {
		public GetJpeggerCameraListResponse() {
		    Cameras = new List<JpeggerCameraInformation>();
		}

        [DataMember(IsRequired = true)]
        public List<JpeggerCameraInformation> Cameras { get; set; }
	}

}
